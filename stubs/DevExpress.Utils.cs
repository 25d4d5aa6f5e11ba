// Stand-in for DevExpress.Utils (DevExpress suite): the horizontal text alignment.
namespace DevExpress.Utils
{
    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far
    }
}
