/*
 * A bounded FIFO of items that many threads can use at once, with blocking producers and
 * consumers. Two semaphores carry the counts: m_inSemaphore holds free slots and m_outSemaphore
 * holds queued items, so their sum stays at the capacity. Each add takes a slot and releases an
 * item, and each removal does the reverse. The lock guards only the linked list. Semaphore waits
 * happen outside the lock, so a blocked producer or consumer never holds it.
 */
using System.Collections.Generic;
using System.Threading;

namespace QuaraVo
{
    public class MyCmdQueue<T>
    {
        //定义对象锁
        private object m_lockThis = new object();
        private LinkedList<T> m_queue;
        private Semaphore m_inSemaphore;
        private Semaphore m_outSemaphore;

        public MyCmdQueue(int semaphoreCount)
        {
            // Capacity is at least 500; smaller requests are raised to 500.
            if (semaphoreCount < 500)
            {
                semaphoreCount = 500;
            }
            m_queue = new LinkedList<T>();
            m_inSemaphore = new Semaphore(semaphoreCount, semaphoreCount);
            m_outSemaphore = new Semaphore(0, semaphoreCount);
        }

        public void Enqueue(T item)
        {
            // Blocks while the queue is full.
            m_inSemaphore.WaitOne();
            lock (m_lockThis)
            {
                m_queue.AddLast(item);
            }
            // Released only after the item is in the list, so a Dequeue that passes its wait
            // always finds a node.
            m_outSemaphore.Release();
        }


        /// <summary>
        /// Same slot accounting as Enqueue, but the item goes to the front and is the next one
        /// dequeued.
        /// </summary>
        public void AddFirst(T item)//插队
        {
            m_inSemaphore.WaitOne();
            lock (m_lockThis)
            {
                m_queue.AddFirst(item);
            }
            m_outSemaphore.Release();
        }

        public T Dequeue()
        {
            // Blocks while the queue is empty.
            m_outSemaphore.WaitOne();
            T item;
            lock (m_lockThis)
            {
                item = m_queue.First.Value;
                m_queue.RemoveFirst();
            }
            m_inSemaphore.Release();
            return item;
        }

        public int Count
        {
            get
            {
                return m_queue.Count;
            }
        }

        public LinkedList<T> getQueueList()
        {
            return m_queue;
        }
        /// <summary>
        /// 删除 item
        /// </summary>
        /// <param name="item"></param>
        public void Delete(T item)
        {
            lock (m_lockThis)
            {
                // The item count is taken without waiting, and only when the item is present, so
                // the counts keep matching the list. LinkedList.Remove drops only the first equal
                // node, and an absent item is ignored.
                if (m_queue.Contains(item) && m_outSemaphore.WaitOne(0))
                {
                    m_queue.Remove(item);
                    m_inSemaphore.Release();
                }
            }
        }

        public void Clear()
        {
            lock (m_lockThis)
            {
                // Drains one count per node, so the semaphores end at empty without blocking.
                while (m_outSemaphore.WaitOne(0))
                {
                    m_queue.RemoveFirst();
                    m_inSemaphore.Release();
                }
            }
        }


    }
}
