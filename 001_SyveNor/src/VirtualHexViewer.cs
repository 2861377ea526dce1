using System.Windows.Forms;

using ToolMasters;

namespace SyveNor
{
}
