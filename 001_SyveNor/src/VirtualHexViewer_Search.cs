using System.Windows.Forms;

using ToolMasters;
using ToolMasters.Transcoding;

namespace SyveNor
{
}
