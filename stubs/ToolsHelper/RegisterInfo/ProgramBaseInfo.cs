// Stand-in for the tools library (ToolsHelper): the facts of an edition.
namespace ToolsHelper.RegisterInfo
{
    /// <summary>
    /// Describes the edition.
    /// </summary>
    public class ProgramBaseInfo
    {
        public AppNameEnum AppName { get; set; }

        public ProgramType AppType { get; set; }

        public string AppVersion { get; set; }
    }
}
