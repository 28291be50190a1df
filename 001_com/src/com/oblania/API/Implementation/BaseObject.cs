/*
 * Wraps a server entity and passes Id, PANId and PermanentId straight through to it, so these
 * values live only in the entity. Subclasses decide how a sync service is attached. Property
 * changes are announced through NotifyPropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace com.oblania.API.Implementation
{
	/// <summary>
	/// Base class for all server objects.
	/// </summary>
	internal abstract class BaseObject<T> : IEntityContainer<T>, INotifyPropertyChanged, ISyncServiceContainer where T : Entities.BaseEntity
	{
		protected T _entity;

		#region Constructors
        protected BaseObject(T entity)
		{
			_entity = entity;
		}

		/// <summary>
		/// Swaps in a newer copy of the same object and throws InvalidOperationException if the Ids
		/// differ. A null entity fails on reading its Id. The Entity setter does no such check.
		/// </summary>
		public virtual void SetEntity(T entity)
		{
			if (entity.Id != _entity.Id)
			{
				throw new InvalidOperationException();
			}

			_entity = entity;
		}

	    public T Entity
	    {
			get { return _entity; }
	        set { _entity = value; }
	    }

        public Guid Id
        {
	        get { return _entity.Id; }
	        set { _entity.Id = value; }
        }

	    public Guid PANId
	    {
		    get { return _entity.PANId; }
		    set { _entity.PANId = value; }
	    }

	    public Guid PermanentId
	    {
		    get { return _entity.PermanentId; }
		    set { _entity.PermanentId = value; }
	    }

	    #endregion


		#region Sync

		public abstract void SetSyncService(ISyncService svc);

		#endregion

		#region Notification

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// CallerMemberName fills in the calling property's name. Copying the handler first means a
		/// subscriber that leaves between the check and the call can't cause a null call.
		/// </summary>
		protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
		{
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		public bool DeletedFromServer
		{
			get;
			set;
		}
	}
}
