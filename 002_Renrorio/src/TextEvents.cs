/*
 * Handler signature for events that pass a text string along with their sender.
 */
namespace Renrorio {
    delegate void TextEventHandler(object sender, string text);
}
