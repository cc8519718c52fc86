/*
 * Links one parameter of a database code instruction to the code reference it names. It shares the
 * instruction's Code with its base, passes a fixed -1 as the base's first argument and always
 * reports the CodeParameter kind. Both links are set once in the constructor and never change.
 */
namespace Gizmox.SoldeLia.Migration.Common
{
	/// <summary>
	/// Represnets TSQL statement parameter
	/// </summary>
	internal class DOMDatabaseCodeParameter : DOMDatabaseCodeElement
	{
    private readonly DOMDatabaseCodeReference mobjReference;
    private readonly DOMDatabaseCodeInstruction mobjInstruction;

    internal DOMDatabaseCodeParameter(DOMDatabaseCodeInstruction objInstruction, DOMDatabaseCodeReference objReference)
      : base(-1, objInstruction.Code)
    {
      mobjInstruction = objInstruction;
      mobjReference = objReference;
    }

    public override DOMDatabaseEntityKind Kind
    {
      get
      {
        return DOMDatabaseEntityKind.CodeParameter;
      }
    }

    /// <summary>
    /// Gets refenrence that parameter references
    /// </summary>
    public DOMDatabaseCodeReference Reference
    {
      get
      {
        return mobjReference;
      }
    }

    /// <summary>
    /// Gets code instuction owner
    /// </summary>
    public DOMDatabaseCodeInstruction Instruction
    {
      get
      {
        return mobjInstruction;
      }
    }
	}
}
