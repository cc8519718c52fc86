/*
 * Adapts a DOMDatabaseEntity for reporting by forwarding its flags and adding derived checks such
 * as static field, DllImport and ComImport. Reference data is computed lazily. The first read of
 * ReferencingEntities, ReferencingTypes or ReferenceCount walks the entity's references once,
 * keeps only those coming from code, sums their counts and groups them by declaring type.
 * IsMissing caches its member scan after the first read. Hash codes come from the wrapped entity.
 */
using System;
using System.Collections.Generic;

namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMDatabaseReportEntity
	{
		private readonly DOMDatabaseEntity mobjEntity;
		/// <summary>
		/// Null until EnsureReferencingEntitiesLoaded runs. Afterwards it holds only code
		/// references, and the types list is filled in the same pass.
		/// </summary>
		private List<DOMDatabaseEntityRefernceRecord> mobjReferencingEntities;
		private List<DOMDatabaseEntityRefernceRecord> mobjReferencingTypes;
		/// <summary>
		/// Sum of ReferenceCount over the kept code references; meaningful only after loading.
		/// </summary>
		private int mintReferenceCount = 0;
		/// <summary>
		/// Caches the member scan done by IsMissing; null means not yet scanned.
		/// </summary>
		private bool? blnIsMissing = null;

		internal DOMDatabaseReportEntity(DOMDatabaseEntity objEntity)
		{
			this.mobjEntity = objEntity;
		}

		public DOMDatabaseEntity Entity
		{
			get { return this.mobjEntity; }
		}
		
		public bool IsCommon
		{
			get { return this.mobjEntity.IsCommon; }
		}

		public bool IsSource
		{
			get { return this.mobjEntity.IsSource; }
		}

		public bool IsStaticField
		{
			// True only for field entities whose modifier flags include Static; a static method
			// gives false.
			get { return ((this.mobjEntity.Kind == DOMDatabaseEntityKind.Field) && ((this.mobjEntity.Modifier & DOMDatabaseModifiers.Static) == DOMDatabaseModifiers.Static)); }
		}

		public bool IsMapped
		{
			get { return this.mobjEntity.IsMapped; }
		}

		public virtual bool IsFileEntity
		{
			get { return this.mobjEntity.IsFileEntity; }
		}

		public virtual bool IsRegistyEntity
		{
			get { return this.mobjEntity.IsRegistyEntity; }
		}

		public bool IsDeclaringTypeMapped
		{
			get
			{
				var objDeclaringType = this.mobjEntity.DeclaringType;
				// With no declaring type the result is false.
				if (objDeclaringType != null) return objDeclaringType.IsMapped;
				return false;
			}
		}

		public bool IsDllImport
		{
			get
			{
				var objMethodEntity = this.mobjEntity as DOMDatabaseMethod;
				return ((objMethodEntity != null) && objMethodEntity.IsDllImport);
			}
		}

		public bool IsComImport
		{
			get
			{
				// Only type entities can be COM imports; any other kind yields false.
				var objMethodEntity = this.mobjEntity as DOMDatabaseType;
					return ((objMethodEntity != null) && objMethodEntity.IsComImport);
			}
		}


		public DOMDatabaseEntityKind Kind
		{
			get { return this.mobjEntity.Kind; }
		}

		public bool IsMethod
		{
			get { return (this.Kind == DOMDatabaseEntityKind.Method); }
		}

		public bool IsMissing
		{
			get
			{
				// The entity's own flag is read on every call and is not cached, so a change to it
				// is seen at once.
				if (mobjEntity.IsMissing) return true;

				// A type counts as missing when any of its members is missing. Non-type entities
				// cache false.
				if (blnIsMissing == null)
				{
					blnIsMissing = false;
					var objEntityType = this.mobjEntity as DOMDatabaseType;
					if (objEntityType != null)
					{
						foreach (var objEntityMember in objEntityType.Members)
						{
							if (objEntityMember.IsMissing)
							{
								blnIsMissing = true;
							}
						}
					}
				}
				return blnIsMissing.Value;
			}
		}

		public bool IsMissingReference
		{
			get { return this.mobjEntity.IsMissingReference;}	
		}

		public bool IsCode
		{
			get { return this.mobjEntity.IsCode; }
		}

		/// <summary>
		/// Is this entity Code and assures to cause problem during runtime because of the Modal show or shwo as modal of the NET form
		/// </summary>
		public bool IsProblematicModalCode
		{
			get
			{
				var objMethodEntity = this.mobjEntity as DOMDatabaseMethod;
				return ((objMethodEntity != null) && objMethodEntity.IsProblematicModalCode);
			}
		}

		public bool IsType
		{
			get { return (this.Kind == DOMDatabaseEntityKind.Type); }
		}

		public override int GetHashCode()
		{
			return this.mobjEntity.GetHashCode();
		}

		public IEnumerable<DOMDatabaseEntityRefernceRecord> ReferencingEntities
		{
			get
			{
				this.EnsureReferencingEntitiesLoaded();
				return this.mobjReferencingEntities;
			}
		}

		public List<DOMDatabaseEntityRefernceRecord> ReferencingTypes
		{
			get
			{
				this.EnsureReferencingEntitiesLoaded();
				return mobjReferencingTypes;
			}
		}
		private void EnsureReferencingEntitiesLoaded()
		{
			// Runs once. Both lists are created together, so neither is null after any of the
			// three reference properties has been read.
			if (this.mobjReferencingEntities == null)
			{
				this.mobjReferencingEntities = new List<DOMDatabaseEntityRefernceRecord>();
				this.mobjReferencingTypes = new List<DOMDatabaseEntityRefernceRecord>();

				Dictionary<DOMDatabaseType, int> dicTypes = new Dictionary<DOMDatabaseType, int>();
				foreach (var objEntityUsingMe in this.mobjEntity.ReferencingEntities)
				{
					// Non-code references are skipped entirely and add nothing to the count or to
					// either list.
					if (objEntityUsingMe.IsCode)
					{
						this.mintReferenceCount += objEntityUsingMe.ReferenceCount;
						this.mobjReferencingEntities.Add(objEntityUsingMe);
						var objDeclaringType = objEntityUsingMe.Reference as DOMDatabaseType;
						// A member reference is attributed to its declaring type. A reference that
						// is neither a type nor a member still adds to the total count but to no
						// type.
						if (objDeclaringType == null)
						{
							var objEntityMember = objEntityUsingMe.Reference as DOMDatabaseMember;
							if (objEntityMember != null)
							{
								objDeclaringType = objEntityMember.DeclaringType;
							}
						}

						if (objDeclaringType != null)
						{
							int intCount = 0;
							// TryGetValue leaves intCount at 0 for a new type, so counts of 2 and
							// 3 from two methods of the same type accumulate to 5.
							dicTypes.TryGetValue(objDeclaringType, out intCount);
							intCount += objEntityUsingMe.ReferenceCount;
							dicTypes[objDeclaringType] = intCount;
						}
					}
				}

				foreach (var objPairs in dicTypes)
				{
					this.mobjReferencingTypes.Add(new DOMDatabaseEntityRefernceRecord(objPairs.Key, objPairs.Value));
				}
			}
		}

		public int ReferenceCount
		{
			get
			{
				this.EnsureReferencingEntitiesLoaded();
				return this.mintReferenceCount;
			}
		}

		public override string ToString()
		{
			return this.mobjEntity.ToString();
		}

		/// <summary>
		/// Solution complexity
		/// </summary>
		public DOMSolutionComplexity SolutionComplexity
		{
			get
			{
				var objDOMDatabaseCodeSolution = this.mobjEntity.Solution;
				if (objDOMDatabaseCodeSolution != null)
				{
					return objDOMDatabaseCodeSolution.Complexity;
				}

				// Entities with no solution report Unknown.
				return DOMSolutionComplexity.Unknown;
			}
		}
	}
}
