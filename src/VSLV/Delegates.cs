/*
 * Delegate types for passing on a paint event and a raw window Message.
 */
namespace VSLV
{
    public delegate void OnPaintEventHandler(object sender, System.Windows.Forms.PaintEventArgs pe);
    public delegate void OnNotifyEventHandler(System.Windows.Forms.Message pe);
}
