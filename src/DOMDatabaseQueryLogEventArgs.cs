using System;
using System.Text;
using System.Data;

namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Database query log event arguments.
	/// </summary>
	internal class DOMDatabaseQueryLogEventArgs : EventArgs
	{
		#region Member Fields

		/// <summary>
		/// The three values are fixed at construction; the explain reader is turned into text at
		/// once because it is closed afterwards.
		/// </summary>
		private readonly String mstrSqlStatement;
		/// <summary>
		/// Holds -1 when no time was supplied, and ToString leaves the time section out in that
		/// case.
		/// </summary>
		private readonly Double mdblExecutionTime;
		private readonly String mstrExplainTable;

		#endregion

		#region Constructors/Destructors

		/// <summary>
		/// Creates a new instance of the DOMDatabaseQueryLogEventArgs class.
		/// </summary>
		/// <param name="strSqlStatement">A string holding the query's SQL statement.</param>
		internal DOMDatabaseQueryLogEventArgs(String strSqlStatement)
			: this(strSqlStatement,-1,null)
		{ 
		
		}

		/// <summary>
		/// Creates a new instance of the DOMDatabaseQueryLogEventArgs class.
		/// </summary>
		/// <param name="strSqlStatement">A string holding the query's SQL statement.</param>
		/// <param name="dblExecutionTime">A double holding the query's execution time.</param>
		internal DOMDatabaseQueryLogEventArgs(String strSqlStatement,Double dblExecutionTime)
			: this(strSqlStatement,dblExecutionTime,null)
		{ 
		
		}

		/// <summary>
		/// Creates a new instance of the DOMDatabaseQueryLogEventArgs class.
		/// </summary>
		/// <param name="strSqlStatement">A string holding the query's SQL statement.</param>
		/// <param name="objExplaingReader">An IDataReader holding the query's explaining analysis.</param>
		internal DOMDatabaseQueryLogEventArgs(String strSqlStatement,IDataReader objExplaingReader)
			: this(strSqlStatement,-1,objExplaingReader)
		{ 

		}

		/// <summary>
		/// Creates a new instance of the DOMDatabaseQueryLogEventArgs class.
		/// </summary>
		/// <param name="strSqlStatement">A string holding the query's SQL statement.</param>
		/// <param name="dblExecutionTime">A double holding the query's execution time.</param>
		/// <param name="objExplaingReader">An IDataReader holding the query's explaining analysis.</param>
		internal DOMDatabaseQueryLogEventArgs(String strSqlStatement,Double dblExecutionTime,IDataReader objExplaingReader)
		{
			// ReadExplainTable runs last and closes the reader it is given, so the caller must not
			// use that reader again.
			this.mstrSqlStatement = strSqlStatement;
			this.mdblExecutionTime = dblExecutionTime;
			this.mstrExplainTable = ReadExplainTable(objExplaingReader);
		}

		/// <summary>
		/// Reads the explain table of an explain reader.
		/// </summary>
		/// <param name="objExplaingReader">An IDataReader holding the query's explaining analysis.</param>
		private String ReadExplainTable(IDataReader objExplaingReader)
		{
			// Check for null.
			if (objExplaingReader == null)
				return null;

			// Reads the whole reader before closing it; after Close the content cannot be read any
			// more.
			String strContent = DOMDatabase.GetReaderContent(objExplaingReader);
			objExplaingReader.Close();
			return strContent;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the query's SQL statement.
		/// </summary>
		public String SqlStatement
		{
			get
			{
				return mstrSqlStatement;
			}
		}

		/// <summary>
		/// Gets the query's execution time.
		/// </summary>
		public Double ExecutionTime
		{
			get
			{
				return mdblExecutionTime;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets a string representing the current object.
		/// </summary>
		/// <returns>Returns a string representing the current object.</returns>
		public override String ToString()
		{
			// Each section is written only when set, so an instance built from the SQL text alone
			// prints just the "sql:" block.
			StringBuilder ostrDisplay = new StringBuilder();

			// Handle execution time.
			if (mdblExecutionTime != -1)
				ostrDisplay.AppendFormat("time:\n{0}\n\n",mdblExecutionTime);

			// Handle sql.
			if (mstrSqlStatement != null)
				ostrDisplay.AppendFormat("sql:\n{0}\n\n",mstrSqlStatement);

			// Handle explain.
			if (mstrExplainTable != null)
				ostrDisplay.AppendFormat("explain:\n{0}\n\n",mstrExplainTable);

			return ostrDisplay.ToString();
		}

		#endregion
	}
}
