using UnityEngine;
using System;
using System.Collections.Generic;

// http://visualstudiomagazine.com/Articles/2012/11/01/Priority-Queues-with-C.aspx?Page=3
public class PriorityQueue<T> where T : IComparable<T>
{
   // is a heap array, not a sorted array 
   // so top item is data[0] 
   List<T> data;

   public PriorityQueue()
   {
      this.data = new List<T>();
   }

   /// <summary>
   /// Sift-up: append at the end, then swap with the parent while smaller, so data[0] always holds
   /// the smallest item by CompareTo.
   /// </summary>
   public void Enqueue(T item)
   {
      this.data.Add(item);
      int ci = this.data.Count - 1; // child index; start at end
      while (ci > 0)
      {
         // Example: child 5 has parent (5-1)/2 = 2, and index 2 has children 5 and 6.
         int pi = (ci - 1) / 2; // parent index
			if ( this.data[ci].CompareTo(this.data[pi]) >= 0 ) 
				break; // child item is larger than (or equal) parent so we're done
         T tmp = this.data[ci]; 
			this.data[ci] = this.data[pi];
         this.data[pi] = tmp;
         ci = pi;
      }
   }

   /// <summary>
   /// Sift-down: move the last item to the root, then push it toward the smaller child. The queue
   /// must not be empty, since data[0] is read first.
   /// </summary>
   public T Dequeue()
   {
      int li = this.data.Count - 1; // last index (before removal)
      T frontItem = this.data[0];   // fetch the front
      this.data[0] = this.data[li];
      this.data.RemoveAt(li);
      li--; // last index (after removal)
      int pi = 0; // parent index. start at front of pq
      while (true)
      {
         int ci = pi * 2 + 1; // left child index of parent
         if (ci > li) break;  // no children so done
         int rc = ci + 1;     // right child
         if ( rc <= li && this.data[rc].CompareTo(this.data[ci]) < 0 ) // if there is a rc (ci + 1), and it is smaller than left child, use the rc instead
				ci = rc;
         if ( this.data[pi].CompareTo(this.data[ci]) <= 0 ) 
				break; // parent is smaller than (or equal to) smallest child so done
         T tmp = this.data[pi]; 
			this.data[pi] = this.data[ci];
         this.data[ci] = tmp; // swap parent and child
         pi = ci;
      }
      return frontItem;
   }

   public T Peek()
   {
      // Same precondition as Dequeue: check Count() first.
      return this.data[0];
   }

   public int Count()
   {
      return this.data.Count;
   }

   public override string ToString()
   {
      string s = string.Empty;
      for ( int i = 0; i < this.data.Count; ++i )
			s += this.data[i].ToString() + " ";
      s += "count = " + this.data.Count;
      return s;
   }

   public bool IsConsistent()
   {
      // is the heap property true for all data?
      if (this.data.Count == 0) 
			return true;
      int li = this.data.Count - 1; // last index
		// Slots without children pass, since their child indexes exceed li.
		for ( int pi = 0; pi < this.data.Count; ++pi )   // each parent index
      { 
			int lci = 2 * pi + 1;    // left child index
         int rci = 2 * pi + 2;    // right child index
         if (lci <= li && this.data[pi].CompareTo(this.data[lci]) > 0) 
				return false; // if lc exists and it's greater than parent then bad.
			if ( rci <= li && this.data[pi].CompareTo(this.data[rci]) > 0 ) 
				return false; // check the right child too.
      } // for each parent index
      return true; // passed all checks
   } // IsConsistent
} // PriorityQueue

public class ui_popup_request : System.IComparable<ui_popup_request> 
{
	public string PopUpName = string.Empty;

	public int Priority;

	public System.Action Callback;
	
	public ui_popup_request( int priority, string name, System.Action cb )
	{
		this.Priority = priority;
		this.PopUpName = name;
		this.Callback = cb;
	} // ctor

	/// <summary>
	/// Never returns 0. A higher Priority counts as smaller, so the highest Priority dequeues
	/// first. Equal priorities compare as 1 both ways, so the order among ties is not fixed.
	/// </summary>
	public int CompareTo( ui_popup_request other )
	{
		if ( this.Priority > other.Priority )
			return -1; // this item is first

		return 1; // other item is first
	} // CompareTo

	public GameObject InstantiatePopUp()
	{
		// Loads Prefabs/<PopUpName> from a Resources folder, and the callback runs only after the
		// popup is instantiated.
		GameObject popup = UnityEngine.Object.Instantiate( Resources.Load( string.Format( "Prefabs/{0}", PopUpName ) ) ) as GameObject;
		if ( popup )
		{
			if ( this.Callback != null )
				this.Callback();

			return popup;
		}
		else 
		{
			// A missing prefab logs the error and throws rather than returning null.
			string msg = string.Format( "PopUp {0} not found in Resources folder", this.PopUpName );
			Debug.LogError( msg );
			throw new System.Exception( msg );
		}
	} // InstantiatePopUp

}
