/*
 * Two small containers. TurboList keeps a backing array larger than its live count, so elements
 * are added in place and the array is replaced only when an added batch would not fit.
 * VectorAccumulator keeps a running sum and count of Vector3 values and divides only when the mean
 * is read.
 */
using System;
using UnityEngine;

/// <summary>
/// Data structures designed to be able to be accessed without extra garbage collection
/// </summary>

namespace DranoRia.SyriRia{
	public class TurboList<T>{
		/// <summary>
		/// Backing array. Slots from Count up to capacity hold stale or default values.
		/// </summary>
		private T[] content;
		private int capacity;
		
		/// <summary>
		/// Number of live elements. It is also the index where AddArray writes next.
		/// </summary>
		int nextFigure;
		
		/// <summary>
		/// Starts full-sized but empty. Capacity equals the source length, yet Count is 0, so the
		/// copied items are reachable through array and the indexer but not through ToArray.
		/// </summary>
		public TurboList(T[] copySource){
			capacity = copySource.Length;
			
			content = new T[copySource.Length];
			Array.Copy(copySource, content, capacity);
			nextFigure = 0;
		}
		
		public TurboList(int _capacity){
			capacity = _capacity;
			
			content = new T[capacity];
			nextFigure = 0;
		}
		
		public int Count{
			get{ return nextFigure; }
			set{ nextFigure = value; }
		}

		/// <summary>
		/// Exposes the backing array itself, including slots past Count, and it is replaced
		/// whenever the list grows.
		/// </summary>
		public T[] array{
			get{ return content; }
		}
		
		/// <summary>
		/// Returns a new array holding only the first Count elements.
		/// </summary>
		public T[] ToArray(){
			T [] result = new T[nextFigure];
			Array.Copy(content, result, nextFigure);
			return result;
		}
		
		
		
		/// <summary>
		/// Only grows. A request at or below the current capacity does nothing, and Count is left
		/// unchanged.
		/// </summary>
		public void EnsureCapacity(int i){
			if(i > capacity){
				T[] largerVersion = new T[i];
				Array.Copy(content, largerVersion, capacity);
				content = largerVersion;
				
				capacity = i;
			}
		}
		
		public void AddArray(T[] source){
			// Growth is one and a half times the old capacity plus the batch. For example,
			// capacity 4, count 3 and a 3-item batch gives 6 > 4, so the new capacity is 4*3/2 + 3
			// = 9.
			if(source.Length + nextFigure > capacity){
				int newCapacity = (capacity * 3/2 + source.Length);
				T[] newContent = new T[newCapacity];
				Array.Copy(content, newContent, capacity);
				content = newContent;
				
				capacity = newCapacity;
			}
			
			Array.Copy(source, 0, content, nextFigure, source.Length);
			nextFigure += source.Length;	
		}
		
		/// <summary>
		/// Reads the backing array directly, so the index is checked against capacity rather than
		/// Count.
		/// </summary>
		public T this[int i]{
			get{ return content[i]; }
		}
	}

	public class VectorAccumulator{
		int count;
		Vector3 aggregatedFigures = Vector3.zero;
		
		public VectorAccumulator(){}
		
		public void addFigure(Vector3 v){
			aggregatedFigures += v;
			count++;
		}
		
		/// <summary>
		/// With no figures added it returns zero instead of dividing by zero. Adding (2,0,0) and
		/// (4,0,0) gives (3,0,0).
		/// </summary>
		public Vector3 mean{
			get{
				if(count == 0){
					return Vector3.zero;
				}
				
				float fCount = count;
				return aggregatedFigures / fCount;
			}
		}
	}
}
