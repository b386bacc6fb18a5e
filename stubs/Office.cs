// Stand-in for Microsoft Access: the Office core types that Access automation uses.
namespace Microsoft.Office.Core
{
    public enum MsoAutomationSecurity
    {
        msoAutomationSecurityLow = 1,
        msoAutomationSecurityForceDisable = 3
    }
}
