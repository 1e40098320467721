using UnityEngine;

/// <summary>
/// The player's photo shown on the chart strips; without a sign-in, the prefab's blank placeholder.
/// </summary>
public class sc_FB_texture : MonoBehaviour
{
	public Texture FB_foto;
}
