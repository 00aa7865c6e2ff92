/*
 * A List that defers removals: items queued with QueuePendingRemoval stay in the list until
 * ApplyPendingRemovals removes each one and empties the queue.
 */
using System.Collections.Generic;
namespace PaperSky
{
	public class BatchRemovalColletion<T> : System.Collections.Generic.List<T>
	{
		private List<T> pendingRemovals;

		public BatchRemovalColletion()
		{
			pendingRemovals = new List<T>();
		}
		public void QueuePendingRemoval(T item)
		{
			pendingRemovals.Add(item);
		}
		public void ApplyPendingRemovals()
		{
			for (int I = 0; I < pendingRemovals.Count; I++)
			{
				base.Remove(pendingRemovals[I]);
			}
			pendingRemovals.Clear();
		}
	}
}
