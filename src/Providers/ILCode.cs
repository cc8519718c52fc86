using System.Collections.Generic;
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace Gizmox.SoldeLia.Migration.Common.Providers
{
    /// <summary>
    /// Implements DOMCode on IL Dom level
    /// </summary>
    internal class ILCode :
        DOMCode
    {
        /// <summary>
        /// The method that holds the original code
        /// </summary>
        private readonly ILMethod mobjMethod;

        /// <summary>
        /// Initializing constructor
        /// </summary>
        internal ILCode(DOMMappings objMappings, ILMethod objMethod)
            : base(objMappings, objMethod)
        {
            mobjMethod = objMethod;
        }

        /// <summary>
        /// Gets the method that holds the original code
        /// </summary>
        public ILMethod Method
        {
            get { return mobjMethod; }
        }

        /// <summary>
        /// A flag indicating if code is source
        /// </summary>
        public override bool IsSource
        {
            get { return false; }
        }

        /// <summary>
        /// Reads the code from source and return line count
        /// </summary>
        protected override int ReadCode()
        {
            int intLinesCount = 0;
            MethodDefinition objMethodDefinition = mobjMethod.Instance as MethodDefinition;
            if (objMethodDefinition != null && objMethodDefinition.HasBody)
            {
                MethodBody objMethodBody = objMethodDefinition.Body;
                if (objMethodBody != null)
                {
                    // Keyed by metadata token, or by name where the token is unassigned, so each referenced
                    // type or member is added once however often the body uses it.
                    Dictionary<object, MemberReference> objReferencedMembers = new Dictionary<object, MemberReference>();
                    //#Variables
                    foreach (VariableDefinition objVariableDefinition in objMethodBody.Variables)
                    {
                        ReadVariable(objReferencedMembers, objVariableDefinition);
                        // Each local variable counts as one line.
                        intLinesCount++;
                    }

                    //#Instructions
                    int intAllInstructions = 0;
                    foreach (Instruction objInstruction in objMethodBody.Instructions)
                    {
                        ReadInstruction(objReferencedMembers, objInstruction);
                        intAllInstructions++;
                    }
                    // A rough line estimate of two instructions per line; for example 7
                    // instructions add 3 lines.
                    intLinesCount += intAllInstructions / 2;

                    // References are added after the whole body is read, one per distinct token.
                    foreach (MemberReference objMemberReference in objReferencedMembers.Values)
                    {
                        this.Add(objMemberReference);
                    }
                }
            }
            return intLinesCount;
        }

        private void Add(MemberReference objMemberReference)
        {
            DOMEntity objEntity = null;
            try
            {
                // A reference that cannot be mapped is skipped instead of stopping the read.
                objEntity = GetEntity(objMemberReference);
            }
            catch
            {
            }
            if (objEntity != null)
            {
                this.Add(new DOMCodeInstruction(
                    base.Mappings, 
                    DOMCodeInstructionType.Reference, 
                    objEntity, 
                    1));    //We can use '1' as line numer since it's not used for matching entities
            }
        }

        /// <summary>
        /// Gets the DOMEntity from cecil member reference
        /// </summary>
        /// <param name="objMemberReference"></param>
        /// <returns></returns>
        private DOMEntity GetEntity(MemberReference objMemberReference)
        {
            return this.Mappings.GetEntityFromObject(objMemberReference, mobjMethod);
        }

        #region Methods
        private void ReadInstruction(Dictionary<object, MemberReference> objReferencedMembers, Instruction objInstruction)
        {
            if (objInstruction != null)
            {
                // Instructions that load or store locals refer to variables, not members, so they
                // are ignored.
                VariableReference objVariableRerefence = objInstruction.Operand as VariableReference;
                if (objVariableRerefence != null)
                {
                    return;
                }
                MemberReference objMemberReference = objInstruction.Operand as MemberReference;
                if (objMemberReference != null)
                {
                    // A later reference with the same token replaces the earlier one.
                    AddReference(objReferencedMembers, objMemberReference);
                }
            }
        }
        private void ReadVariable(Dictionary<object, MemberReference> objReferencedMembers, VariableDefinition objVariableDefinition)
        {
            if (objVariableDefinition != null)
            {
                TypeReference objVariableTypeRefernce = objVariableDefinition.VariableType;
                if (objVariableTypeRefernce != null)
                {
                    // The local variable's type counts as a reference even when no instruction
                    // names it.
                    AddReference(objReferencedMembers, objVariableTypeRefernce);
                }
            }
        }

        private static void AddReference(Dictionary<object, MemberReference> objReferencedMembers, MemberReference objMemberReference)
        {
            // Unassigned tokens are shared by distinct types, so those references are keyed by their
            // full name instead.
            MetadataToken objToken = objMemberReference.MetadataToken;
            objReferencedMembers[objToken.RID == 0 ? (object)objMemberReference.FullName : objToken] = objMemberReference;
        }
        #endregion
    }
}
