// Stand-in for the Xcode project editor's objects: plain data holders, each an object's guid and its
// dictionary of the project file.
namespace UnityEditor.XCodeEditor.AdsLib
{
	public class PBXObject
	{
		public string guid;
		public PBXDictionary data;

		public PBXObject(string guid, PBXDictionary dictionary)
		{
			this.guid = guid;
			data = dictionary;
		}
	}

	public class PBXBuildPhase : PBXObject
	{
		public PBXBuildPhase(string guid, PBXDictionary dictionary) : base(guid, dictionary)
		{
		}
	}
}
