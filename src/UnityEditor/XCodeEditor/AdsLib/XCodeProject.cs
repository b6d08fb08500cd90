/*
 * Container types for a PBX project object graph: an untyped string-to-object dictionary, an
 * ArrayList, and a dictionary typed by PBXObject subclass. The typed dictionary is built from an
 * untyped one by keeping only entries whose isa name matches the class name. The two build phase
 * types forward their guid and data to PBXBuildPhase.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEditor.XCodeEditor.AdsLib;

namespace UnityEditor.XCodeEditor.AdsLib
{
	public class PBXDictionary : Dictionary<string,object>
	{
		public PBXDictionary() : base()
		{
		}
		public void Append( PBXDictionary dictionary )
		{
			// Dictionary.Add throws on a key that is already present, so appending a dictionary
			// that shares a key fails partway through.
			foreach(KeyValuePair<string, object> pair in dictionary) {
				this.Add(pair.Key, pair.Value);
			}
		}
		
		public void Append<T>( PBXDictionary<T> dictionary ) where T : PBXObject
		{
			foreach(KeyValuePair<string, T> pair in dictionary) {
				this.Add(pair.Key, pair.Value);
			}
		}
	}
	
	public class PBXList :  ArrayList
	{
		public PBXList() : base()
		{
		}
		
		public PBXList( object firstValue )
		{
			this.Add( firstValue );
		}
	}
	
	public class PBXCopyFilesBuildPhase : PBXBuildPhase
	{
		public PBXCopyFilesBuildPhase( string guid, PBXDictionary dictionary ) : base(guid, dictionary)
		{
		}
	}
	
	public class PBXDictionary<T> : Dictionary<string, T> where T : PBXObject
	{
		public PBXDictionary() : base()
		{
		}
		
		public PBXDictionary( PBXDictionary genericDictionary )
		{
			foreach(KeyValuePair<string, object> pair in genericDictionary) {
				// Each value must be a PBXDictionary holding an isa string. T is created through a
				// (string, PBXDictionary) constructor, which the build phase classes provide.
				if( ((string)((PBXDictionary)pair.Value)["isa"]).CompareTo( typeof(T).Name ) == 0 ) {
					T value = (T)Activator.CreateInstance(typeof(T), new object[] { pair.Key, pair.Value } );
					this.Add(pair.Key, value);
				}
			}
		}
		
		/// <summary>
		/// Uses the object's own guid as its key.
		/// </summary>
		public void Add( T newObject )
		{
			this.Add( newObject.guid, newObject );
		}
		
		public void Append( PBXDictionary<T> dictionary )
		{
			foreach(KeyValuePair<string, T> pair in dictionary) {
				this.Add(pair.Key, pair.Value);
			}
		}
	}
	
	public class PBXFrameworksBuildPhase : PBXBuildPhase
	{
		public PBXFrameworksBuildPhase( string guid, PBXDictionary dictionary ) : base(guid, dictionary)
		{
		}
	}
}
