/*
 * Four pointer states stored as a byte: None, Over, Down, Block.
 */
namespace FlightDeck_BF6_Flight_Configurator.GUI;

public enum MouseState : byte
{
    None,
    Over,
    Down,
    Block
}
