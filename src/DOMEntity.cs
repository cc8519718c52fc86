using Gizmox.SoldeLia.Migration.Common.Providers;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Base for analysed code entities. Holds the mappings used for logging and lookups, plus an
	/// optional database counterpart that drives the mapping status.
	/// </summary>
	internal abstract class DOMEntity
	{

		#region Members

		/// <summary>
		/// The mappings.
		/// </summary>
		private readonly DOMMappings mobjMappings;

		/// <summary>
		/// The entity in the database which matches this member.
		/// </summary>
		private DOMDatabaseEntity mobjDatabaseEntity;

		#endregion

		#region Construction

		/// <summary>
		/// Inherited constructor.
		/// </summary>
		public DOMEntity(DOMMappings objMappings)
		{
			// May be null. Log checks for that and does nothing, but Mappings returns it as is.
			mobjMappings = objMappings;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the type's DOM mappings.
		/// </summary>
		public DOMMappings Mappings
		{
			get
			{
				return mobjMappings;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Logs using the mapping's logging.
		/// </summary>
		/// <param name="strMessage">The log message</param>
		/// <param name="objArguments">Optional formatting arguments.</param>
		public void Log(string strMessage, params object[] objArguments)
		{
			//Validate.
			if(mobjMappings != null)
				mobjMappings.Log(strMessage, objArguments);
		}

		#endregion

		#region Database Members

		/// <summary>
		/// Gets/sets the (optional) database entity which is the equivalent of this
		/// DOM entity.
		/// </summary>
		public DOMDatabaseEntity DatabaseEntity
		{
			get
			{
				return mobjDatabaseEntity;
			}
			internal set
			{
				mobjDatabaseEntity = value;
			}
		}

		/// <summary>
		/// Gets the database status which represents the current status of the entity. This can be:
		/// Unmapped: There is no equivalent database entity.
		/// Mapping: The equivalent database entity is still being loaded.
		/// Mapped: The equivalent database entity is loaded.
		/// </summary>
		public DOMDatabaseStatus DatabaseStatus
		{
			// Only a Loaded database entity counts as Mapped. Any other status of an existing
			// entity reports Mapping, so callers must not treat Mapping as an error state.
			get
			{
				//If there is no database entity - return Unmapped.
				if(mobjDatabaseEntity == null)
					return DOMDatabaseStatus.Unmapped;

				//Get the database matching state.
				var enmDatabaseStatus = mobjDatabaseEntity.DatabaseStatus;

				//If the database entity is loaded - return Mapped.
				if(enmDatabaseStatus == DOMDatabaseStatus.Loaded)
					return DOMDatabaseStatus.Mapped;

				//Return mapping status ongoing.
				return DOMDatabaseStatus.Mapping;
			}
		}

		#endregion

	}
}
