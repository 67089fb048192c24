/*
 * Holds a light's current state and the turn weights used at it, and advances the state through a
 * fixed cycle. A new light gets a DirectionFreq with equal weights of 100 for each turn.
 */
namespace Road3App.Model.CrossroadNs.TrafficlightNs
{
    public class TrafficLight : BaseObj
    {
        private TrafficLightStates _State;
        public virtual TrafficLightStates State
        {
            get { return _State; }
            set
            {
                _State = value;
                RaisePropertyChanged("State");
            }
        }

        private DirectionFreq _DirectionFreq;
        public virtual DirectionFreq DirectionFreq
        {
            get { return _DirectionFreq; }
            set
            {
                _DirectionFreq = value;
                RaisePropertyChanged("DirectionFreq");
            }
        }
        public TrafficLight() : base()
        {
            this.DirectionFreq = new DirectionFreq();
        }

        public static void SwitchState(TrafficLight tl)
        {
            if (tl == null)
                return;
            // Goes Red to RedYellow, then to Yellow, then to Green, and back to Red. A null light
            // is ignored, and any state not named in the switch is left as it is.
            switch(tl.State)
            {
                case TrafficLightStates.Red:
                    tl.State = TrafficLightStates.RedYellow;
                    break;
                case TrafficLightStates.RedYellow:
                    tl.State = TrafficLightStates.Yellow;
                    break;
                case TrafficLightStates.Yellow:
                    tl.State = TrafficLightStates.Green;
                    break;
                case TrafficLightStates.Green:
                    tl.State = TrafficLightStates.Red;
                    break;
            }
        }
    }
}
