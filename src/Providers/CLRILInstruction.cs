using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Gizmox.SoldeLia.Migration.Common.Providers
{
	/// <summary>
	/// Represents a CLR IL instruction.
	/// </summary>
	internal class CLRILInstruction
	{
		#region Member Fields

		/// <summary>
		/// The operand starts out as the raw token or index and is replaced by the resolved object
		/// on first read of Data.
		/// </summary>
		private readonly OpCode mobjOpCode;
		private Object mobjOpData;
		/// <summary>
		/// Set even when resolving fails, so a failed token is logged once and then returned
		/// unresolved from then on.
		/// </summary>
		private Boolean mblnResolvedData;
		private readonly CLRILReader mobjILReader;
		private readonly Int32 mintLine;
		
		#endregion

		#region Constructors/Destructors
		
		/// <summary>
		/// Creates a new instance of the CLRILInstruction class.
		/// </summary>
		/// <param name="objILReader">A CLRILReader object holding the reference to the il reader.</param>
		/// <param name="intLine">An Int32 holding the instruction line.</param>
		/// <param name="objOpCode">An OpCode object representing the instruction op code.</param>
		/// <param name="objOpData">An Object representing the instruction's data.</param>
		internal CLRILInstruction(CLRILReader objILReader, Int32 intLine, OpCode objOpCode, Object objOpData)
		{
			this.mobjOpCode = objOpCode;
			this.mobjOpData = objOpData;
			this.mintLine = intLine;
			this.mobjILReader = objILReader;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets the operand type of the op code.
		/// </summary>
		public OperandType OperandType
		{
			get
			{
				return this.mobjOpCode.OperandType;
			}
		}

		/// <summary>
		/// Gets a FlowControl object indicating how this operation affects the flow of code.
		/// </summary>
		public FlowControl FlowControl
		{
			get
			{
				return this.mobjOpCode.FlowControl;
			}
		}

		/// <summary>
		/// Gets the OpCodeType of this object.
		/// </summary>
		public OpCodeType OpCodeType
		{
			get
			{
				return this.mobjOpCode.OpCodeType;
			}
		}

		/// <summary>
		/// Gets the StackBehaviour of this object describing how this operation affects the stack.
		/// </summary>
		public StackBehaviour StackBehaviourPop
		{
			get
			{
				return this.mobjOpCode.StackBehaviourPop;
			}
		}

		/// <summary>
		/// Gets the StackBehaviour of this object describing how this operation affects the stack.
		/// </summary>
		public StackBehaviour StackBehaviourPush
		{
			get
			{
				return this.mobjOpCode.StackBehaviourPush;
			}
		}

		/// <summary>
		/// Gets the minimum size of this operation in bytes.
		/// </summary>
		public Int32 Size
		{
			get
			{
				return this.mobjOpCode.Size;
			}
		}

		/// <summary>
		/// Gets the binary value of the OpCode.
		/// </summary>
		public Int16 Value
		{
			get
			{
				return this.mobjOpCode.Value;
			}
		}

		/// <summary>
		/// Gets the name of the OpCode.
		/// </summary>
		public String Name
		{
			get
			{
				return this.mobjOpCode.Name;
			}
		}
		
		/// <summary>
		/// Gets the line where the instruction have been declared.
		/// </summary>
		public Int32 Line
		{
			get
			{
				return this.mintLine;
			}
		}

		/// <summary>
		/// Gets the instruction data.
		/// </summary>
		public Object Data
		{
			get
			{
				// Check if resolved.
				if (!this.mblnResolvedData)
				{
					// Casts assume the reader stored an Int32 token, or a Byte for ShortInlineVar;
					// any other boxed type throws and is caught below.
					try
					{
						// Handle type.
						switch (this.OperandType)
						{
							// Check if type.
							case OperandType.InlineType:

								// Resolve type.
								this.mobjOpData = this.mobjILReader.ResolveType((Int32)this.mobjOpData);
								break;

							// Check if member.
							case OperandType.InlineField:

								// Resolve member.
								this.mobjOpData = this.mobjILReader.ResolveMember((Int32)this.mobjOpData);
								break;

							// Check if method.
							case OperandType.InlineMethod:

								// Resolve method.
								this.mobjOpData = this.mobjILReader.ResolveMethod((Int32)this.mobjOpData);
								break;

							// Check if string
							case OperandType.InlineString:

								// Resolve string.
								this.mobjOpData = this.mobjILReader.ResolveString((Int32)this.mobjOpData);
								break;
 
							// Check if variable.
							case OperandType.InlineVar:
								// InlineVar uses Convert because its operand can be boxed as a
								// type other than Int32.
								this.mobjOpData = this.mobjILReader.ResolveVariable(Convert.ToInt32(this.mobjOpData));
								break;

							// Check if variable.
							case OperandType.ShortInlineVar:
								this.mobjOpData = this.mobjILReader.ResolveVariable((Byte)this.mobjOpData);
								break;

							// Check if position.
							case OperandType.InlineTok:
								this.mobjOpData = this.mobjILReader.ResolveTok((Int32)this.mobjOpData);
								break;

							// Check if signature.
							case OperandType.InlineSig:
								this.mobjOpData = this.mobjILReader.ResolveSignature((Int32)this.mobjOpData);
								break;

							// These operands hold literal values or branch data and are returned
							// as they were read.
							case OperandType.InlineBrTarget:
							case OperandType.InlineI:
							case OperandType.InlineI8:
							case OperandType.InlineNone:
							case OperandType.InlinePhi:
							case OperandType.InlineR:
							case OperandType.InlineSwitch:
							case OperandType.ShortInlineBrTarget:
							case OperandType.ShortInlineI:
							case OperandType.ShortInlineR:
								break;
						}
					}
					catch (Exception objException)
					{
						// Log resolve of data failed.
						this.Log("Could not load instruction data [error='{0}'].",objException.Message);
					}

					// Data resolved.
					this.mblnResolvedData = true;
				}

				// Return op data.
				return this.mobjOpData;
			}
		}

		/// <summary>
		/// Gets the il reader of the instruction.
		/// </summary>
		public CLRILReader Reader
		{
			get
			{
				return this.mobjILReader;
			}
		}

		/// <summary>
		/// Logs a message.
		/// </summary>		
		public void Log(String strMessage, params Object[] objArguments)
		{
			// Check if exist.
			if (this.mobjILReader != null)
			{
				this.mobjILReader.Log(strMessage, objArguments);
			}
		}
		
		/// <summary>
		/// Returns a String that represents the current Object.
		/// </summary>
		/// <returns>A String that represents the current Object.</returns>
		public override String ToString()
		{
			// Get data.
			Object objData = this.Data;

			// Handle type.
			switch (this.OperandType)
			{
				// Check if type.
				case OperandType.InlineType:

					// Resolve type.	
					Type objDataType = objData as Type;
					if (objDataType != null)
						objData = String.Format("class {0}",objDataType.FullName);
					break;

				case OperandType.InlineField:

					// Resolve member.
					MemberInfo objDataMemberInfo = objData as MemberInfo;
					if (objDataMemberInfo != null)
						objData = String.Format("{0}", objDataMemberInfo.Name);
					break;

				case OperandType.InlineMethod:

					// Resolve method.	
					MethodBase objDataMethodInfo = objData as MethodBase;
					// ReflectedType is assumed to be non-null for a resolved method; a null there
					// would throw from ToString.
					if (objDataMethodInfo != null)
						objData = String.Format("{0}::{1}", objDataMethodInfo.ReflectedType.FullName, objDataMethodInfo.ToString());

					break;

				case OperandType.InlineString:

					if (objData != null)
					{
						// Strings are quoted so they can be told apart from type or member
						// operands.
						objData = String.Format("\"{0}\"", objData);
					}
					break;

			}
			// Return instruction display string.
			return String.Format("L_{0}: {1} {2}",this.Line.ToString("X4"),this.mobjOpCode,objData);
		}

		#endregion
	}
}
