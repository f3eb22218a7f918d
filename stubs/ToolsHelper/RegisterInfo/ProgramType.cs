// Stand-in for the tools library (ToolsHelper): the program type of an edition.
namespace ToolsHelper.RegisterInfo
{
    /// <summary>
    /// The edition's program type. Its values line up with ApplyArea.
    /// </summary>
    public enum ProgramType
    {
        Normal = 0,
        XMAS = 1,
        calriVioDriAnd = 2
    }
}
