using UnityEngine;

[AddComponentMenu("")] // Don't display this script in the "Add Component" menu
public class PostProcessBase : MonoBehaviour
{
	public Shader shader;
	private Material m_Material;

	/// <summary>
	/// Built from shader on first access. Later changes to shader do not rebuild it.
	/// </summary>
	protected Material material {
		get {
			if(m_Material == null)
            {
				m_Material = new Material(shader);
				// Kept out of the hierarchy and out of saves, so OnDisable must destroy it.
				m_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_Material;
		}
	}
	
	protected void Start ()
	{
		// Disable if we don't support image effects
		if (!SystemInfo.supportsImageEffects)
        {
			this.enabled = false;
			return;
		}
		
		// Disable the image effect if the shader can't
		// run on the users graphics card
		if (!shader || !shader.isSupported)
			this.enabled = false;
	}
	
	protected void OnDisable()
	{
		if(m_Material)
        {
			// DestroyImmediate also works in edit mode, where these effects run.
			DestroyImmediate(m_Material);
		}
	}

}
