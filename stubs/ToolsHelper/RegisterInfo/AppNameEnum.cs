// Stand-in for the tools library (ToolsHelper): the products this program can be.
namespace ToolsHelper.RegisterInfo
{
    /// <summary>
    /// The product.
    /// </summary>
    public enum AppNameEnum
    {
        AnyTrans,
        PhoneBrowse,
        PhoneTrans,
        PhoneTrans_Pro,
        PodTrans,
        PodTrans_Pro,
        PhoneClean,
        AppTrans,
        ManualybeWithoutCover,
        MoZiWithoutCover
    }
}
