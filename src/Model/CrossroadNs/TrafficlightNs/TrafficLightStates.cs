/*
 * Five light states; clicking a light cycles Red to Green, skipping YellowBlinking.
 */
namespace Road3App.Model.CrossroadNs.TrafficlightNs
{
    public enum TrafficLightStates
    {
        Red,
        RedYellow,
        Yellow,
        Green,
        YellowBlinking
    }
}
