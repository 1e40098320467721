// Stand-in for 2D Toolkit's text mesh (tk2dTextMesh): the text it shows.
public class tk2dTextMesh : UnityEngine.MonoBehaviour
{
	public string text = "";
}
