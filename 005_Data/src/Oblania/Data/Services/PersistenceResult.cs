/*
 * Carries the outcome of one load, save or query: the item read, a status, the action, and an
 * optional message and exception. Item has a private setter and is set only by the first
 * constructor; the second leaves it default(T), as used for failures and for a query on a missing
 * file.
 */
using System;

namespace Oblania.Data.Services
{
	/// <summary>
	/// general wrapper for loading/saving/querying
	/// </summary>
	public class PersistenceResult<T>
	{
		private T item;

		public T Item
		{
			get { return item; }
			private set { item = value; }
		}
		
		private PersistenceStatus status;

		public PersistenceStatus Status
		{
			get { return status; }
			set { status = value; }
		}

		private string error;

		public string Error
		{
			get { return error; }
			set { error = value; }
		}

		private PersistenceAction action;

		public PersistenceAction Action
		{
			get { return action; }
			set { action = value; }
		}

		private Exception ex;
		public Exception Exception
		{
			get { return ex; }
			set { ex = value; }
		}

		public PersistenceResult( T item, PersistenceStatus status, PersistenceAction action, string error = null, Exception ex = null )
		{
			Item = item;
			Status = status;
			Action = action;
			Error = error;
			Exception = ex;
		}

		public PersistenceResult( PersistenceStatus status, PersistenceAction action, string error = null, Exception ex = null)
		{
			Status = status;
			Action = action;
			Error = error;
			Exception = ex;
		}

	}
}
