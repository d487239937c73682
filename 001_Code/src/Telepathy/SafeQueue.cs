using System.Collections.Generic;

namespace Telepathy
{
    // Queue<T> isn't thread safe, but with manual .lock it is.
    // We create our own Queue class that is thread safe to use it anywhere
    // and has minimal .locks and is easy to use.
    public class SafeQueue<T>
    {
        // Queue<T> isn't thread safe, so add our own thread safe layer
        readonly Queue<T> queue = new Queue<T>();

        // thread safe count property
        public int Count { get { lock (queue) { return queue.Count; } } }

        // thread safe enqueue
        public void Enqueue(T item)
        {
            lock (queue)
                queue.Enqueue(item);
        }

        // thread safe dequeue
        public bool TryDequeue(out T result)
        {
            // The test and the dequeue share one lock, so two consumers can never both take the
            // last item. A separate Count check would allow that.
            lock (queue)
            {
                // initialize out parameter
                result = default(T);
                if (queue.Count > 0)
                {
                    result = queue.Dequeue();
                    return true;
                }
                return false;
            }
        }

        // thread safe DequeueAll
        // one .lock for all queued items instead of one per item.
        public bool TryDequeueAll(out T[] result)
        {
            lock (queue)
            {
                // When the queue is empty, result is an empty array, not null, and false is
                // returned.
                result = queue.ToArray();
                queue.Clear();
                return result.Length > 0;
            }
        }

        // thread safe clear
        public void Clear()
        {
            lock (queue)
                queue.Clear();
        }
    }
}
