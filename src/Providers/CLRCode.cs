using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;

namespace Gizmox.SoldeLia.Migration.Common.Providers
{
  /// <summary>
  /// A CLR based implementation of <see cref="DOMCode"/>.
  /// </summary>
  internal class CLRCode : DOMCode
  {
    #region Private Members
    
    /// <summary>
    /// The <see cref="CLRMethod"/> the object is wrapping.
    /// </summary>
    private readonly CLRMethod mobjMethod;

    #endregion

    #region Constructors

    /// <summary>
    /// Internal constructor requiring a <see cref="DOMMappings"/> and a <see cref="DOMMethod"/> to create an instance of <see cref="CLRCode"/>.
    /// </summary>
    internal CLRCode(DOMMappings objMappings, CLRMethod objMethod)
      : base(objMappings, objMethod)
    {
      // The method is kept as its CLR type so reading can reach the reflected method without a
      // cast.
      mobjMethod = objMethod;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Gets the <see cref="DOMMethod"/> the code represented by the instance.
    /// </summary>
    public CLRMethod Method
    {
      get { return mobjMethod; }
    }

    /// <summary>
    /// Gets a flag indicating if this sepecific code exists on the client sources and not compiled as CLR.
    /// </summary>
    public override bool IsSource
    {
      // This code is always read from compiled IL, never from source files.
      get { return false; }
    }

    #endregion Public Methods
    
    /// <summary>
    /// Reads the code instructions.
    /// </summary>
    protected override int ReadCode()
    {
      // Get the IL instructions from the method
      CLRILReader objILReader = new CLRILReader(this);

      // Get the IL variables collection
      Dictionary<LocalVariableInfo, DOMCodeVariable> objILVariables = new Dictionary<LocalVariableInfo, DOMCodeVariable>();

      // Get the IL references collection
      Dictionary<DOMEntity, int> objILReferences = new Dictionary<DOMEntity, int>();

      // Read the IL variables
      ReadCodeVariables(objILReader, objILVariables, objILReferences);

      // Read IL instructions
      CLRILInstruction objILInstruction;
      // Each reference is counted once per instruction that uses it; instructions of any other
      // operand type are ignored.
      while ((objILInstruction = objILReader.Next()) != null)
      {
        // Interpret the IL instruction reference type
        DOMCodeInstructionType enmReferenceType = GetReferenceType(objILInstruction, objILVariables);
        // Only instructions whose operand names a field, method, type or local variable can
        // produce a reference.
        if (enmReferenceType != DOMCodeInstructionType.Unknown)
        {
          // Get the IL instruction reference entity
          DOMEntity objReferenceEntity = GetReferenceEntity(objILInstruction, objILVariables, objILReferences);
          // Operands the mappings cannot resolve, or variables not read beforehand, return null
          // and are not counted.
          if (objReferenceEntity != null)
          {
            // Add to references
            AddReference(objReferenceEntity, objILReferences);
          }
        }
      }

      // Build code instructions
      foreach (KeyValuePair<DOMEntity, int> objReference in objILReferences)
      {
        // Add Reference instruction
        Add(new DOMCodeInstruction(this.Mappings, DOMCodeInstructionType.Reference, objReference.Key, objReference.Value));
      }

      // The returned value is always zero; the references are recorded through Add instead.
      return 0;
    }

    /// <summary>
    /// Adds an IL instruction reference.
    /// </summary>
    /// <param name="objReferenceEntity">The referenced <see cref="DOMEntity"/>.</param>
    private void AddReference(DOMEntity objReferenceEntity, Dictionary<DOMEntity, int> objILReferences)
    {
      // Try to get an previously added reference
      int intReferenceCount = 0;
      // A missing key leaves the count at zero, so the first use stores 1 and a third use stores
      // 3.
      objILReferences.TryGetValue(objReferenceEntity, out intReferenceCount);
      // Increment usages
      intReferenceCount++;
      objILReferences[objReferenceEntity] = intReferenceCount;
    }

    /// <summary>
    /// Reads the <see cref="LocalVariableInfo"/> for the method.
    /// </summary>
    private void ReadCodeVariables(CLRILReader objILReader, Dictionary<LocalVariableInfo, DOMCodeVariable> objILVariables, Dictionary<DOMEntity, int> objILReferences)
    {
      // Add each variable to the variables collection and each variable type add a reference
      foreach (LocalVariableInfo objILVariable in objILReader.LocalVariables)
      {
        // Variables are named by slot, so local slot 2 becomes "_ilvar_2" whatever its source name
        // was.
        DOMCodeVariable objDOMCodeVariable = new DOMCodeVariable(Mappings, String.Format("_ilvar_{0}", objILVariable.LocalIndex), Mappings.GetType(objILVariable.LocalType, mobjMethod));
        objILVariables[objILVariable] = objDOMCodeVariable;
        // Each declared local counts once toward its type, even if no instruction later uses it.
        AddReference(objDOMCodeVariable.VariableType, objILReferences);
      }
    }

    /// <summary>
    /// Gets the reference entity of a <see cref="CLRILInstruction"/>.
    /// </summary>
    /// <param name="objILInstruction">The <see cref="CLRILInstruction"/>.</param>
    private DOMEntity GetReferenceEntity(CLRILInstruction objILInstruction, Dictionary<LocalVariableInfo, DOMCodeVariable> objILVariables, Dictionary<DOMEntity, int> objILReferences)
    {
      // Select Operand Type
      switch (objILInstruction.OperandType)
      {
        case OperandType.InlineField:
        case OperandType.InlineMethod:
        case OperandType.InlineType:
          // Some reflected instruction
          return Mappings.GetEntityFromObject(objILInstruction.Data, mobjMethod);
        // A variable operand resolves to the variable's type, so using a local adds one more count
        // to that type.
        case OperandType.InlineVar:
        case OperandType.ShortInlineVar:
          // Variable instruction
          LocalVariableInfo objILVar = (objILInstruction.Data as LocalVariableInfo);
          if (objILVar != null)
          {
            DOMCodeVariable objDOMCodeVariable = null;
            // Only locals read from the method's declaration are found; any other variable gives
            // no reference.
            if (objILVariables.TryGetValue(objILVar, out objDOMCodeVariable))
            {
              return objDOMCodeVariable.VariableType;
            }
          }
          break;
      }

      return null;
    }

    /// <summary>
    /// Gets the reference type of a <see cref="CLRILInstruction"/>.
    /// </summary>
    /// <param name="objILInstruction">The <see cref="CLRILInstruction"/> object.</param>
    private DOMCodeInstructionType GetReferenceType(CLRILInstruction objILInstruction, Dictionary<LocalVariableInfo, DOMCodeVariable> objILVariables)
    {
      // This list must stay in step with the operand cases handled when resolving the reference
      // entity.
      switch (objILInstruction.OperandType)
      {
        case OperandType.InlineField:
        case OperandType.InlineMethod:
        case OperandType.InlineType:
        case OperandType.ShortInlineVar:
        case OperandType.InlineVar:
          return DOMCodeInstructionType.Reference;
        default:
          return DOMCodeInstructionType.Unknown;
      }
    }
  }
}
