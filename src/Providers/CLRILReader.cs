using System.Collections;
using System.Reflection.Emit;
using System.Reflection;
using System.Collections.Generic;
using System;

namespace Gizmox.SoldeLia.Migration.Common.Providers
{
    /// <summary>
    /// An Il readr that enables you to read Il code and Metadata
    /// and get their associated types, fields, and methods instead of just their tokens.
    /// </summary>
    class CLRILReader : IEnumerable<CLRILInstruction>, IDisposable
    {
        /// <summary>
        /// Il stream.
        /// </summary>
        private byte[] marrByteArray;
        /// <summary>
        /// Current position within the Il stream.
        /// </summary>
        private int mintPosition;
        /// <summary>
        /// Method.
        /// </summary>
        private MethodBase mobjMethod;
        /// <summary>
        /// MethodBody.
        /// </summary>
        private MethodBody mobjMethodBody;
        /// <summary>
        /// Method Module.
        /// </summary>
        private Module mobjMethodModule;
        /// <summary>
        /// Type Generic Arguments for method resolving.
        /// </summary>
        private Type[] mobjTypeArguments;
        /// <summary>
        /// Method Generic Arguments for method resolving.
        /// </summary>
        private Type[] mobjMethodArguments;
        /// <summary>
        /// Holds a reference for the CLR code holding this reader instance.
        /// </summary>
        private readonly CLRCode mobjCLRCode;
        /// <summary>
        /// The local variables of the method.
        /// </summary>
        private readonly LocalVariableInfo[] mobjMemberVariables;

        /// <summary>
        /// The line number of the next instruction.
        /// </summary>
        private int mintLine;

        /// <summary>
        /// One byte opcodes by value.
        /// </summary>
        private static OpCode[] marrOneByteOpCodes;

        /// <summary>
        /// Two byte opcodes by their second byte.
        /// </summary>
        private static OpCode[] marrTwoByteOpCodes;

        /// <summary>
        /// Static Initialization of the opcodes
        /// </summary>
        static CLRILReader()
        {
            marrOneByteOpCodes = new OpCode[0x100];
            marrTwoByteOpCodes = new OpCode[0x100];
            foreach (FieldInfo objFieldInfo in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                // Every public static field of OpCodes is an OpCode, so the cast holds for each of
                // them.
                OpCode objOpCode = (OpCode)objFieldInfo.GetValue(null);
                if (objOpCode.Size == 2)
                {
                    // Two-byte opcodes are indexed by their low byte, since all of them share the
                    // 0xFE prefix.
                    marrTwoByteOpCodes[objOpCode.Value & 0xFF] = objOpCode;
                }
                else
                {
                    // One-byte opcodes are indexed by their full value.
                    marrOneByteOpCodes[(byte)objOpCode.Value] = objOpCode;
                }
            }
        }

        #region Ctor

        /// <summary>
        /// A CLRILReader ctor.
        /// </summary>
        /// <param name="objCLRCode">CLR code holding this reader instance.</param>
        public CLRILReader(CLRCode objCLRCode)
        {
            mobjCLRCode = objCLRCode;
            if (objCLRCode != null && objCLRCode.Method != null)
            {
                // Only reflection methods can be read; any other instance leaves the method null
                // and throws below.
                mobjMethod = objCLRCode.Method.Instance as MethodBase;
            }
            if (mobjMethod == null)
            {
                throw new ArgumentOutOfRangeException("CLR code should contain a valid method.");
            }

            // A failing body lookup is swallowed and treated as a method with no body: no locals
            // and an empty IL stream.
            try
            {
                mobjMethodBody = mobjMethod.GetMethodBody();
            }
            catch (Exception)
            {
            }

            #region Variables
            if (mobjMethodBody != null)
            {
                var arrVariables = mobjMethodBody.LocalVariables;
                if (arrVariables != null)
                {
                    mobjMemberVariables = new LocalVariableInfo[arrVariables.Count];
                    arrVariables.CopyTo(mobjMemberVariables, 0);
                }
                else
                {
                    mobjMemberVariables = new LocalVariableInfo[0];
                }
            }
            else
            {
                mobjMemberVariables = new LocalVariableInfo[0];
            }
            #endregion

            marrByteArray = mobjMethodBody == null
                ? new byte[0]
                : mobjMethodBody.GetILAsByteArray();
            mintPosition = 0;
            mintLine = 0;
            mobjMethodModule = mobjMethod.Module;
            // Constructors cannot take generic arguments of their own, so only the declaring
            // type's arguments are used for resolving.
            if (mobjMethod is ConstructorInfo)
            {
                mobjMethodArguments = null;
                mobjTypeArguments = mobjMethod.DeclaringType.GetGenericArguments();
            }
            else
            {
                mobjMethodArguments = mobjMethod.GetGenericArguments();
                mobjTypeArguments = mobjMethod.DeclaringType.GetGenericArguments();
            }
        }

        #endregion

        #region IEnumerable<CLRILInstruction> Members

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A System.Collections.Generic.IEnumerator`1[CLRILInstruction] that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<CLRILInstruction> GetEnumerator()
        {
            // Reading the whole stream and then resetting lets the same reader be enumerated
            // again; stopping early leaves the position where it was.
            while (mintPosition < marrByteArray.Length)
            {
                yield return Next();
            }

            // rewind:
            mintPosition = 0;
            mintLine = 0;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region Read Il
        /// <summary>
        /// Reads next CLRILInstruction from the IL stream.
        /// </summary>
        /// <returns>An instance of the CLRILInstruction class that represents that Il code on that offset.</returns>
        public CLRILInstruction Next()
        {
            var objCLRILInstruction = ReadNext();
            if (objCLRILInstruction != null)
            {
                // Reading Data touches the operand at read time; the value is discarded.
                var objData = objCLRILInstruction.Data;
            }

            return objCLRILInstruction;
        }

        private CLRILInstruction ReadNext()
        {
            if (marrByteArray.Length <= mintPosition)
            {
                return null;
            }

            // The line is a running instruction count, not a byte offset: the third instruction is
            // line 2.
            int intLine = mintLine;
            ++mintLine;

            OpCode objOpCode = OpCodes.Nop;
            Int32 intStringRepositoryIndex = 0;

            byte intByte = ReadByte();

            // get first byte, and potentially the second one.
            if (intByte != 0xFE)
            {
                // A byte with no opcode defined maps to a default OpCode entry.
                objOpCode = marrOneByteOpCodes[intByte];

            }
            else
            {
                intByte = ReadByte();
                objOpCode = marrTwoByteOpCodes[intByte];
            }

            // now handle the operand based on the OpCode type
            OperandType objOperandType = objOpCode.OperandType;
            // Every case must consume exactly its operand size; a wrong size misaligns every later
            // instruction.
            switch (objOperandType)
            {
                // no operand.
                case OperandType.InlineNone:
                    // Instructions with no operand advance past the opcode only.
                    return new CLRILInstruction(this, intLine, objOpCode, null);

                // 1 byte operand branch statement
                case OperandType.ShortInlineBrTarget:
                    // Short branch offsets are signed single bytes, relative to the next
                    // instruction.
                    SByte intSByte = ReadSByte();
                    return new CLRILInstruction(this, intLine, objOpCode, intSByte);

                // 4 byte operand branch statement
                case OperandType.InlineBrTarget:
                    Int32 intInt32 = ReadInt32();
                    return new CLRILInstruction(this, intLine, objOpCode, intInt32);

                // 1 byte operand statement
                case OperandType.ShortInlineI:
                    SByte intByteValue = ReadSByte();
                    return new CLRILInstruction(this, intLine, objOpCode, intByteValue);

                // 4 byte operand statement
                case OperandType.InlineI:
                    Int32 intInt32Value = ReadInt32();
                    return new CLRILInstruction(this, intLine, objOpCode, intInt32Value);

                // 8 byte operand statement
                case OperandType.InlineI8:
                    long intInt64Value = ReadInt64();
                    return new CLRILInstruction(this, intLine, objOpCode, intInt64Value);

                // 4 byte operand statement
                case OperandType.ShortInlineR:
                    float intSingleValue = ReadSingle();
                    return new CLRILInstruction(this, intLine, objOpCode, intSingleValue);

                // 8 byte operand statement
                case OperandType.InlineR:
                    double intDoubleValue = ReadDouble();
                    return new CLRILInstruction(this, intLine, objOpCode, intDoubleValue);

                // 1 byte operand statement
                case OperandType.ShortInlineVar:
                    byte intUnsignedByteValue = ReadByte();
                    return new CLRILInstruction(this, intLine, objOpCode, intUnsignedByteValue);

                // 2 byte operand statement
                case OperandType.InlineVar:
                    ushort intUnsignedShort = ReadUInt16();
                    return new CLRILInstruction(this, intLine, objOpCode, intUnsignedShort);

                // 4 bytes operand containing a string token, used as an ID and not resolved here.
                case OperandType.InlineString:
                    // Token operands are kept as raw 32-bit tokens and resolved later through the
                    // Resolve methods.
                    intStringRepositoryIndex = ReadInt32();
                    return new CLRILInstruction(this, intLine, objOpCode, intStringRepositoryIndex);

                // 4 bytes operand containing a signature token.
                case OperandType.InlineSig:
                    intStringRepositoryIndex = ReadInt32();
                    return new CLRILInstruction(this, intLine, objOpCode, intStringRepositoryIndex);

                // 4 bytes operand containing a member token (e.g. field).
                case OperandType.InlineField:
                    intStringRepositoryIndex = ReadInt32();
                    return new CLRILInstruction(this, intLine, objOpCode, intStringRepositoryIndex);

                // 4 bytes operand containing a type token.
                case OperandType.InlineType:
                    intStringRepositoryIndex = ReadInt32();
                    return new CLRILInstruction(this, intLine, objOpCode, intStringRepositoryIndex);


                // 4 bytes operand containing a metadata token.
                case OperandType.InlineTok:
                    intStringRepositoryIndex = ReadInt32();
                    return new CLRILInstruction(this, intLine, objOpCode, intStringRepositoryIndex);

                // 4 bytes operand containing a method token.
                case OperandType.InlineMethod:
                    intStringRepositoryIndex = ReadInt32();
                    return new CLRILInstruction(this, intLine, objOpCode, intStringRepositoryIndex);

                // 4 byte operand switch
                case OperandType.InlineSwitch:
                    // A switch has a target count followed by that many 4-byte offsets; all of
                    // them are read to advance the position, although the offsets are not attached
                    // to the instruction.
                    Int32 intTotalLen = ReadInt32();
                    Int32[] intLengths = new Int32[intTotalLen];
                    for (Int32 intIndex = 0; intIndex < intTotalLen; ++intIndex)
                    {
                        intLengths[intIndex] = ReadInt32();
                    }
                    return new CLRILInstruction(this, intLine, objOpCode, null);

                default:
                    // Any operand type not listed stops the read with an exception.
                    throw new BadImageFormatException("uUexpected OperandType " + objOpCode.OperandType);
            }
        }

        /// <summary>
        /// Reads the next IL byte from the stream.
        /// </summary>
        /// <returns>The byte that was read.</returns>
        private byte ReadByte()
        {
            // No bounds check: a truncated operand throws IndexOutOfRangeException.
            return marrByteArray[mintPosition++];
        }

        /// <summary>
        /// Reads the next IL sbyte from the stream.
        /// </summary>
        /// <returns>The sbyte that was read.</returns>
        private sbyte ReadSByte()
        {
            return (sbyte)ReadByte();
        }

        /// <summary>
        /// Reads the next IL ushort from the stream.
        /// </summary>
        /// <returns>The ushort that was read.</returns>
        private ushort ReadUInt16()
        {
            // The position is moved first, then the value is read from the bytes just skipped;
            // BitConverter uses machine byte order, and IL is little-endian.
            mintPosition += 2;
            return BitConverter.ToUInt16(marrByteArray, mintPosition - 2);
        }

        /// <summary>
        /// Reads the next IL uint from the stream.
        /// </summary>
        /// <returns>The uint that was read.</returns>
        private uint ReadUInt32()
        {
            mintPosition += 4;
            return BitConverter.ToUInt32(marrByteArray, mintPosition - 4);
        }

        /// <summary>
        /// Reads the next IL ulong from the stream.
        /// </summary>
        /// <returns>The ulong that was read.</returns>
        private ulong ReadUInt64()
        {
            mintPosition += 8;
            return BitConverter.ToUInt64(marrByteArray, mintPosition - 8);
        }

        /// <summary>
        /// Reads the next IL int from the stream.
        /// </summary>
        /// <returns>The int that was read.</returns>
        private int ReadInt32()
        {
            mintPosition += 4;
            return BitConverter.ToInt32(marrByteArray, mintPosition - 4);
        }

        /// <summary>
        /// Reads the next IL long from the stream.
        /// </summary>
        /// <returns>The long that was read.</returns>
        private long ReadInt64()
        {
            mintPosition += 8;
            return BitConverter.ToInt64(marrByteArray, mintPosition - 8);
        }

        /// <summary>
        /// Reads the next IL float from the stream.
        /// </summary>
        /// <returns>The float that was read.</returns>
        private float ReadSingle()
        {
            mintPosition += 4;
            return BitConverter.ToSingle(marrByteArray, mintPosition - 4);
        }

        /// <summary>
        /// Reads the next IL double from the stream.
        /// </summary>
        /// <returns>The double that was read.</returns>
        private double ReadDouble()
        {
            mintPosition += 8;
            return BitConverter.ToDouble(marrByteArray, mintPosition - 8);
        }

        #endregion

        #region Resolve

        /// <summary>
        /// Resolves a variable in current local scope.
        /// </summary>
        /// <param name="intIndex">The index to resolve.</param>
        /// <returns>The variable that was resolved on the given index.</returns>
        internal object ResolveVariable(int intIndex)
        {
            // An index out of range gives null instead of throwing.
            if (mobjMemberVariables != null && mobjMemberVariables.Length > intIndex && intIndex >= 0)
            {
                return mobjMemberVariables[intIndex];
            }
            return null;
        }

        /// <summary>
        /// Resolves a type by the type metadata type reference.
        /// </summary>
        /// <param name="intToken">Metadata type token.</param>
        /// <returns>The CLR type.</returns>
        internal object ResolveType(int intToken)
        {
            // Generic arguments from the method and its type let tokens inside generic code
            // resolve; these calls can throw for invalid tokens.
            return mobjMethodModule.ResolveType(intToken, mobjTypeArguments, mobjMethodArguments);
        }

        /// <summary>
        /// Resolves a member by the metadata member reference.
        /// </summary>
        /// <param name="intToken">Metadata type member.</param>
        /// <returns></returns>
        internal object ResolveMember(int intToken)
        {
            return mobjMethodModule.ResolveMember(intToken, mobjTypeArguments, mobjMethodArguments);
        }

        /// <summary>
        /// Resolves a method by the method metadata reference.
        /// </summary>
        /// <param name="intToken">Metadata type reference.</param>
        /// <returns>CLR method.</returns>
        internal object ResolveMethod(int intToken)
        {
            return mobjMethodModule.ResolveMethod(intToken, mobjTypeArguments, mobjMethodArguments);
        }

        /// <summary>
        /// Resolves a string from a string token.
        /// </summary>
        /// <param name="intToken"></param>
        /// <returns>String resolved.</returns>
        internal object ResolveString(int intToken)
        {
            return mobjMethodModule.ResolveString(intToken);
        }

        /// <summary>
        /// Resolves a method/field signature from metadata.
        /// </summary>
        /// <param name="intToken">Metadata reference.</param>
        /// <returns>The signature blob.</returns>
        internal object ResolveSignature(int intToken)
        {
            return mobjMethodModule.ResolveSignature(intToken);
        }

        /// <summary>
        /// Resolves a metadata token.
        /// </summary>
        /// <param name="intToken">Metadata token reference.</param>
        /// <returns>Metadata token.</returns>
        internal object ResolveTok(int intToken)
        {
            // Metadata tokens are returned unresolved.
            return intToken;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets local variables.
        /// </summary>
        public LocalVariableInfo[] LocalVariables
        {
            get { return mobjMemberVariables; }
        }

        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <param name="strMessage">Message to log.</param>
        /// <param name="objArguments">Message arguments.</param>
        public void Log(string strMessage, params object[] objArguments)
        {
            // Logging is skipped when there is no owning code.
            if (mobjCLRCode != null)
            {
                mobjCLRCode.Log(strMessage, objArguments);
            }
        }

        /// <summary>
        /// Gets the CLR code holding this reader instance.
        /// </summary>
        public CLRCode Code
        {
            get { return mobjCLRCode; }
        }
        #endregion
        /// <summary>
        /// Nothing to release; the byte array stays with the reader.
        /// </summary>
        void IDisposable.Dispose()
        {
        }
    }
}
