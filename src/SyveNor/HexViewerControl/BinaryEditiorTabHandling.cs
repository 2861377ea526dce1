/*
 * Lists two named handling choices, Default and AttemptExit; no behaviour is defined here.
 */
namespace SyveNor.HexViewerControl
{
    public enum BinaryEditiorTabHandling
    {
        Default,
        AttemptExit
    }
}
