// Stand-in for the tools library (ToolsHelper): the editions of a product.
namespace ToolsHelper.RegisterInfo
{
    /// <summary>
    /// The edition; XMAS is the limited one.
    /// </summary>
    public enum ApplyArea
    {
        Normal = 0,
        XMAS = 1
    }
}
