/*
 * The main window wires its menu and toolbar buttons to a MainViewModel that is also its
 * DataContext. Each Add button builds a default model object, edits it in an EditWindow, and adds
 * it to the road network only when the dialog returns true. Connector mode turns dragging on: a
 * press on a canvas container starts a drag that carries that container, and dropping it on
 * another container asks the view model to connect their Containers. Remove deletes whichever part
 * was pressed last.
 */
using Road3App.Model;
using Road3App.Model.CrossroadNs;
using Road3App.Model.RoadNs;
using Road3App.ViewModels;
using Road3App.Views.UserControls;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Road3App.Views
{
    public partial class MainView : Window
    {
        /// <summary>
        /// Created once in the constructor and used for every network change the handlers make.
        /// </summary>
        MainViewModel _viewModel;
        /// <summary>
        /// True while connector mode is on; it also decides whether newly added containers get the
        /// drag handlers.
        /// </summary>
        bool _connMode = false;
        /// <summary>
        /// The container pressed last on the canvas; it is kept when a later press lands outside
        /// any container, and cleared after each Remove.
        /// </summary>
        TransformControl _pressed;

        public MainView()
        {
            InitializeComponent();

            _viewModel = new MainViewModel();
            this.DataContext = _viewModel;

            ExitMI.Click += (s, ea) => Application.Current.Shutdown();
            AboutMI.Click += (s, ea) => { AboutWindow aw = new AboutWindow(); aw.ShowDialog(); };
            AddRoadButton.Click += (s, ea) =>
                {
                    // Starting values shown in the edit dialog; on Cancel the new Road is
                    // discarded.
                    Road r = new Road() { Lanes = 1, Length = 100, SpeedLimit = 20 };
                    EditRoadUC er = new EditRoadUC(r); EditWindow w = new EditWindow(er);
                    // A false result, from Cancel or from closing the window, adds nothing to the
                    // network.
                    if (w.ShowDialog().Value)
                        _viewModel.RoadNetwork.AddRoad(r);
                };
            AddCrossroadButton.Click += (s, ea) =>
                {
                    CrossRoad cr = new CrossRoad();
                    EditCrossRoadUC ecr = new EditCrossRoadUC(cr); EditWindow w = new EditWindow(ecr);
                    if (w.ShowDialog().Value)
                    {
                        // After OK the crossroad switches phase and refreshes its traffic light
                        // states before it joins the network.
                        cr.SwitchPhase();
                        CrossRoadHelper.UpdateTrafficLightStates(cr);

                        _viewModel.RoadNetwork.AddCrossRoad(cr);
                    }
                };
            AddVehGenButton.Click += (s, ea) =>
                {
                    VehicleGenerator vg = new VehicleGenerator();
                    EditVehGen eg = new EditVehGen(vg); EditWindow w = new EditWindow(eg);
                    if (w.ShowDialog().Value)
                        _viewModel.RoadNetwork.AddVehGen(vg);
                };
            AddConnectorButton.Click += (s, ea) =>
                {
                    // Handlers are attached to containers present when the mode is switched on,
                    // and below to those added while it is on. They are detached only from
                    // containers present when it is switched off.
                    _connMode = !_connMode;
                    // The window accepts drops only while connector mode is on.
                    this.AllowDrop = _connMode;

                    if (_connMode)
                    {
                        // ToList takes a snapshot of the collection, and the loop runs over that
                        // copy.
                        _viewModel.ContainerCollection.ToList().ForEach(tc =>
                        {
                            tc.MouseLeftButtonDown += tc_MouseLeftButtonDown;
                            tc.Drop += tc_Drop;
                        });
                    }
                    else
                    {
                        _viewModel.ContainerCollection.ToList().ForEach(tc =>
                        {
                            tc.MouseLeftButtonDown -= tc_MouseLeftButtonDown;
                            tc.Drop -= tc_Drop;
                        });
                    }
                };
            // Keeps containers created during connector mode draggable.
            _viewModel.ContainerCollection.CollectionChanged += (s, ea) =>
                {
                    // NewItems is null for removals and resets, so only additions are handled.
                    if (_connMode && ea.NewItems != null)
                        foreach (TransformControl tc in ea.NewItems) { tc.MouseLeftButtonDown += tc_MouseLeftButtonDown; tc.Drop += tc_Drop; }
                };
            // Remove takes away the part last pressed on the canvas; the view model then drops its
            // control.
            RoadNetwork.PreviewMouseLeftButtonDown += (s, ea) =>
                _pressed = ItemsControl.ContainerFromElement(null, ea.OriginalSource as DependencyObject) as TransformControl ?? _pressed;
            RemoveButton.Click += (s, ea) =>
                {
                    // When no container was pressed, or its DataContext is not a Container, c is
                    // null and no branch runs.
                    Container c = _pressed == null ? null : _pressed.DataContext as Container;
                    if (c is Road)
                        _viewModel.RoadNetwork.RemoveRoad(c as Road);
                    else if (c is CrossRoad)
                        _viewModel.RoadNetwork.RemoveCrossRoad(c as CrossRoad);
                    else if (c is VehicleGenerator)
                        _viewModel.RoadNetwork.RemoveVehGen(c as VehicleGenerator);
                    _pressed = null;
                };
            InitButton.Click += (s, ea) => _viewModel.InitTest();
            StartStopButton.Click += (s, ea) => _viewModel.StartStop();
        }

        /// <summary>
        /// DoDragDrop blocks until the drag ends, so any drop and connection has finished before
        /// this handler returns.
        /// </summary>
        void tc_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var tc = sender as TransformControl;

            if (tc == null)
                return;

            // The format name must match the one tc_Drop checks for.
            DataObject data = new DataObject("TransformControl", tc);
            DragDrop.DoDragDrop(tc, data, DragDropEffects.Move);
        }

        void tc_Drop(object sender, DragEventArgs e)
        {
            // Drops that do not carry a dragged container are ignored.
            if (!e.Data.GetDataPresent("TransformControl"))
                return;

            var droppedTc = e.Data.GetData("TransformControl") as TransformControl;
            var actualTc = sender as TransformControl;

            var droppedCont = droppedTc.DataContext as Container;
            var actualCont = actualTc.DataContext as Container;

            // Dropping a container on itself does nothing; the dragged container is passed first
            // and the target second.
            if (droppedCont != actualCont)
                _viewModel.ConnectContainers(droppedCont, actualCont);
        }
    }
}
