/*
 * Signature of the handlers that menu items raise when selected or nudged.
 */
namespace Renrorio.Menus
{
    delegate void MenuEventHandler(object sender, MenuEventArgs e);
}
