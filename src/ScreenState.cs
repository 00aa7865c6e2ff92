/*
 * Screen life stages; pause menu draws only when Active or TransitionOn.
 */
namespace PaperSky
{
    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    }
}
