/*
 * Represents a code error loaded from the database as an entity, always built with Loaded status.
 * It can be tied to a source code reference. The declaring type and both ids are reached through
 * that reference. Without a source, SourceId and TypeId fall back to -1 and DeclaringType to null.
 * ToString reports the line shifted by the source member's file line.
 */
using Gizmox.SoldeLia.Migration.Common;
using System;

namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMDatabaseCodeError : DOMDatabaseEntity
	{
		private readonly DOMDatabaseCodeReference mobjSource;
		private readonly int mintLine;
		private readonly int mintColumn;
		private readonly string mstrMessage;
		private readonly long mlngId;
        private readonly DOMErrorType menmErrorType;
        private readonly DOMDatabase mobjDatabase;
        private readonly long mlngInstructionId;

		/// <summary>
		/// Base status is fixed to Loaded, so these objects only describe errors read back from
		/// storage; every field is set here and never changed afterwards.
		/// </summary>
		internal DOMDatabaseCodeError(DOMDatabase objDatabase, long lngId, DOMErrorType enmErrorType, long lngInstructionId, DOMDatabaseCodeReference objSource, string strMessage, int intLine , int intColumn ) : base (DOMDatabaseStatus.Loaded )
        {
			mobjDatabase = objDatabase;
			mlngId = lngId;
			mstrMessage = strMessage;
            mintLine = intLine;
            mintColumn = intColumn;
            mobjSource = objSource;
            menmErrorType = enmErrorType;
            mlngInstructionId = lngInstructionId;
        }

		public override DOMDatabase Database
		{
			get { return mobjDatabase; }
		}

		public string Message
		{
			get { return mstrMessage; }
		}

		public DOMDatabaseCodeReference Source
		{
			get { return mobjSource; }
		}

		public long SourceId
		{
			get
			{
				// A missing source reference yields -1 instead of throwing, so callers should read
				// -1 as "no source".
				if( mobjSource != null )
				{
					return mobjSource.Id;
				}
				return -1;
			}
		}

        public long InstructionId
        {
            get { return mlngInstructionId; }
        }

		public long TypeId
		{
			get
			{
				// Goes through DeclaringType, so with no source this yields -1 as well.
				DOMDatabaseType objDeclaringType = this.DeclaringType;
				if( objDeclaringType != null )
				{
					return objDeclaringType.Id;
				}
				return -1;
			}
		}

		public DOMErrorType ErrorType
        {
			get { return menmErrorType; }
		}

		public int Line
        {
            get { return mintLine; }
        }

        public int Column
        {
			get { return mintColumn; }
        }

		public override DOMDatabaseType DeclaringType
		{
			get
			{
				if( mobjSource != null )
				{
					return mobjSource.Type;
				}
				return null;
			}
		}

		public override long Id
		{
			get { return mlngId; }
		}

		public override DOMDatabaseEntityKind Kind
		{
			get { return DOMDatabaseEntityKind.CodeError; }
		}

		public override string ToString()
		{
			// With a source, the printed line is the member's FileLine plus the stored relative
			// line, e.g. FileLine 40 and mintLine 3 give "msg [Line=43, Column=7]"; without a
			// source the stored line prints unchanged.
			return string.Format("{0} [Line={1}, Column={2}]", mstrMessage, mobjSource != null ? mobjSource.Member.FileLine + mintLine : mintLine, mintColumn);
		}
    }
}
