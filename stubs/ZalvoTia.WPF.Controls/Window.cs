/*
 * Stand-in for the vendor's styled window of its WPF control library (ZalvoTia.WPF.Controls),
 * which can't be had: a plain WPF window, without the vendor's look.
 */
namespace ZalvoTia.WPF.Controls.UI2023;

public class Window : System.Windows.Window
{
}
