using System;
using System.Collections.Generic;

public class PriorityQueue<P, V>
{
	// armazena uma lista ordenada de inteiro
	// com valores na posição
	private SortedDictionary<P, LinkedList<V>> list = new SortedDictionary<P, LinkedList<V>>();

	public PriorityQueue()
	{
	}

	public void Enqueue(V value, P priority)
	{
		LinkedList<V> items;
		if (!list.TryGetValue(priority, out items))
		{
			items = new LinkedList<V>();
			list.Add(priority, items);
		}
		items.AddLast(value);
	}

	public V Dequeue()
	{
		// pega o primeiro item da collection
		SortedDictionary<P, LinkedList<V>>.KeyCollection.Enumerator enm = list.Keys.GetEnumerator();
		enm.MoveNext();
		P firstkey = enm.Current;

		// retira da lista
		LinkedList<V> items = list[firstkey];
		V value = items.First.Value;
		items.RemoveFirst();

		// se a lista esta vazia, remove o campo dela
		if (items.Count == 0) list.Remove(firstkey);
		return value;
	}

	public void Replace(V value, P oldPriority, P newPriority)
	{
		LinkedList<V> items = list[oldPriority];
		items.Remove(value);
		if (items.Count == 0) list.Remove(oldPriority);
		Enqueue(value, newPriority);
	}
	public bool IsEmpty
	{
		get { return list.Count == 0; }
	}

	public override string ToString()
	{
		String result = String.Empty;
		foreach (P key in list.Keys)
		{
			foreach (V val in list[key])
			{
				result = result + val + ", ";
			}
		}
		return result;
	}
}
