// The Nito.Deque that the game's scripts use, handed on to the package Nito.Collections.Deque
// (its Deque is sealed, so this wraps it).
namespace Nito
{
	public class Deque<T>
	{
		readonly Nito.Collections.Deque<T> items = new Nito.Collections.Deque<T>();

		public int Count { get { return items.Count; } }
		public void AddToBack(T value) { items.AddToBack(value); }
		public T RemoveFromFront() { return items.RemoveFromFront(); }
		public T PeekFromBack() { return items[items.Count - 1]; }
		public T Get(int index) { return items[index]; }
	}
}
