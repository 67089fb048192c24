/*
 * Base for anything a container holds, tracking its selection and its owning container, and taking
 * itself out of that container on removal.
 */
using System;

namespace Road3App.Model
{
    public abstract class Obj : BaseObj
    {
        private bool _IsSelected;
        private Container _Container;

        public virtual bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                _IsSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        public virtual Container Container
        {
            get { return _Container; }
            set
            {
                _Container = value;
                RaisePropertyChanged("Container");
            }
        }

        public Obj(Guid id)
            : base(id)
        {

        }
        public Obj()
        {
        }

        #region Methods
        /// <summary>
        /// ObjectRemoved fires while the object is still in the collection and Container is still
        /// set. Container is then cleared, so a second call does nothing.
        /// </summary>
        public virtual void RemoveFromModel()
        {
            if (Container != null)
            {
                Container.RaiseObjectRemoved(this);
                Container.ObjCollection.Remove(this);
                Container = null;
            }
        }
        #endregion
    }
}
