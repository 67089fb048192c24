/*
 * Lets views follow changes to the network. Each of the three events carries the affected
 * container in a ContainerEventArgs. Each Raise method fires its event only when a handler is
 * attached, so raising with no subscribers does nothing.
 */
using System;

namespace Road3App.Model
{
    public partial class RoadNetwork
    {
        public event EventHandler<ContainerEventArgs> ContainerAdded;

        public event EventHandler<ContainerEventArgs> ContainerRemoved;

        public event EventHandler<ContainerEventArgs> ContainerChanged;

        protected void RaiseContainerAdded(Container container)
        {
            if (ContainerAdded != null)
            {
                ContainerAdded(this, new ContainerEventArgs(container));
            }
        }

        protected void RaiseContainerRemoved(Container container)
        {
            if (ContainerRemoved != null)
            {
                ContainerRemoved(this, new ContainerEventArgs(container));
            }
        }

        protected void RaiseContainerChanged(Container container)
        {
            if (ContainerChanged != null)
            {
                ContainerChanged(this, new ContainerEventArgs(container));
            }
        }
        /// <summary>
        /// Nested, so outside code names it RoadNetwork.ContainerEventArgs; the container is set in
        /// the constructor and cannot be replaced from outside.
        /// </summary>
        public class ContainerEventArgs : EventArgs
        {
            public Container Container { get; private set; }

            public ContainerEventArgs(Container container)
            {
                this.Container = container;
            }
        }
    }
}
