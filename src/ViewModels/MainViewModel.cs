/*
 * Holds the road network and keeps one view control per container in ContainerCollection. It
 * builds the controls once from the network's road, crossroad and generator collections, then
 * follows the network's ContainerAdded and ContainerRemoved events. It also toggles the simulation
 * with StartStop and links pairs of containers in ConnectContainers. Any link that touches a
 * crossroad first opens a dialog for choosing the crossroad's cells. InitTest fills the network
 * with a sample road fed by a vehicle generator.
 */
using Road3App.Model;
using Road3App.Model.CrossroadNs;
using Road3App.Model.RoadNs;
using Road3App.Views;
using Road3App.Views.UserControls;
using Road3App.Views.UserControls.EditControls;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Ink;

namespace Road3App.ViewModels
{
    class MainViewModel : ViewModelBase
    {

        private RoadNetwork _roadNetwork;

        public RoadNetwork RoadNetwork
        {
            get { return _roadNetwork; }
            set
            {
                _roadNetwork = value;
                RaisePropertyChanged("RoadNetwork");
            }
        }

        private ObservableCollection<TransformControl> _ContainerCollection;

        public ObservableCollection<TransformControl> ContainerCollection
        {
            get { return _ContainerCollection; }
            set
            {
                _ContainerCollection = value;
                RaisePropertyChanged("ContainerCollection");
            }
        }

        private bool _isRunning;

        public bool IsRunning
        {
            get { return _isRunning; }
            set
            {
                _isRunning = value;
                RaisePropertyChanged("IsRunning");
            }
        }


        public MainViewModel()
        {
            RoadNetwork = new RoadNetwork();

            // Must run before the event handlers are attached, since the ContainerAdded handler
            // adds to ContainerCollection, which is null until this call.
            UpdateContainerCollection();

            RoadNetwork.ContainerAdded += (s, ea) => ContainerCollection.Add(CreateUC(ea.Container));
            RoadNetwork.ContainerRemoved += (s, ea) =>
                {
                    // The control is found by comparing its DataContext with the removed container
                    // by reference; if no control matches, nothing is removed.
                    TransformControl tc = ContainerCollection.
                        Where(c =>  c.DataContext as Container == ea.Container).FirstOrDefault();
                    if (tc != null)
                        ContainerCollection.Remove(tc);
                };
        }

        public void InitTest()
        {
            // Builds a sample road at (50, 50) with speed limit 20, 2 lanes and length 300; the
            // generator's NextContainer points to it.
            Road road = new Road() { X = 50, Y = 50, SpeedLimit = 20, Lanes = 2, Length = 300 };
            VehicleGenerator vg = new VehicleGenerator();
            vg.NextContainer = road;
            RoadNetwork.AddRoad(road);
            RoadNetwork.AddVehGen(vg);
        }

        private TransformControl CreateUC(Container container)
        {
            if (container is Road)
                return new RoadUC(container as Road);
            if (container is CrossRoad)
                return new CrossRoadUC(container as CrossRoad);
            if (container is VehicleGenerator)
                return new VehicleGeneratorUC(container as VehicleGenerator);
            // Reached for any container that is not a Road, CrossRoad or VehicleGenerator.
            throw new ArgumentException("unknown container type", "container");
        }

        private void UpdateContainerCollection()
        {
            // Replaces the collection with a fresh one, then adds roads, crossroads and generators
            // in that order.
            ContainerCollection = new ObservableCollection<TransformControl>();
            foreach (Road r in RoadNetwork.RoadCollection)
                ContainerCollection.Add(new RoadUC(r));
            foreach (CrossRoad cr in RoadNetwork.CRCollection)
                ContainerCollection.Add(new CrossRoadUC(cr));
            foreach (VehicleGenerator vg in RoadNetwork.VGCollection)
                ContainerCollection.Add(new VehicleGeneratorUC(vg));
        }

        public void StartStop()
        {
            // IsRunning is set only after Start or Stop returns.
            if (IsRunning)
            {
                RoadNetwork.Stop();
                IsRunning = false;
            }
            else
            {
                RoadNetwork.Start();
                IsRunning = true;
            }
        }

        /// <summary>
        /// Only four pairings do anything: road to road, road to crossroad, crossroad to road, and
        /// generator to road; every other pairing is ignored.
        /// </summary>
        public void ConnectContainers(Container first, Container second)
        {
            if (first is Road)
            {
                if (second is Road)
                {
                    Road firstRoad = first as Road, secondRoad = second as Road;
                    firstRoad.NextContainer = secondRoad;
                }
                else if (second is CrossRoad)
                {
                    Road firstRoad = first as Road;
                    CrossRoad secondCr = second as CrossRoad;
                    // The dialog asks for start cells; on a true dialog result,
                    // RCRConnector.AddConnections receives viewmodel.CellSequence.
                    AddConnectorViewModel viewmodel = new AddConnectorViewModel(secondCr, firstRoad, "press on start cells from center of road");
                    AddConnectorUC acuc = new AddConnectorUC() { DataContext = viewmodel };
                    EditWindow w = new EditWindow(acuc);
                    var result = w.ShowDialog();
                    if (result.Value)
                    {
                        // The road is linked only once its cells are confirmed.
                        firstRoad.NextContainer = secondCr;
                        RCRConnector.AddConnections(secondCr, firstRoad, viewmodel.CellSequence);
                    }
                }
            }
            else if (first is CrossRoad)
            {
                if (second is Road)
                {
                    CrossRoad firstCr = first as CrossRoad;
                    Road secondRoad = second as Road;
                    // Opens the same dialog, this time asking for finish cells; unlike the
                    // road-to-crossroad case, no NextContainer is set here, and only the
                    // connections are added.
                    AddConnectorViewModel viewmodel = new AddConnectorViewModel(firstCr, secondRoad, "press on finish cells from center of road");
                    AddConnectorUC acuc = new AddConnectorUC() { DataContext = viewmodel };
                    EditWindow w = new EditWindow(acuc);
                    var result = w.ShowDialog();
                    if (result.Value)
                    {
                        RCRConnector.AddConnections(firstCr, secondRoad, viewmodel.CellSequence);
                    }
                }
            }
            else if (first is VehicleGenerator)
            {
                if (second is Road)
                {
                    VehicleGenerator firstVg = first as VehicleGenerator;
                    Road secondRoad = second as Road;
                    // A generator links only to a road.
                    firstVg.NextContainer = secondRoad;
                }
            }
        }
    }
}
