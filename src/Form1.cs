using System.Windows.Forms;

namespace Bat_to_Exe_Converter
{
    public class Form1 : Form
    {
    }
}
