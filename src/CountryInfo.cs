/*
 * Shows a nickname on this object's TextMesh and on each outline TextMesh, and builds a quad on
 * countryIcon that is textured from a sprite in an NGUI atlas. Start sets the name, builds the
 * quad once, then shows the atlas's first sprite; SetCountryIcon can later switch to another
 * sprite by changing only the quad's UVs.
 */
using UnityEngine;

public class CountryInfo : MonoBehaviour {
	public TextMesh[] outLine;
	public string nickName;
	public UIAtlas countryAtlas;
	public GameObject countryIcon;

	private TextMesh me;

	/// <summary>
	/// The order matters: me is fetched before NickName is set, because the setter writes me.text.
	/// The quad is built before SetCountryIcon, because the four UVs must match four existing
	/// vertices.
	/// </summary>
	void Start () {
		me = GetComponent<TextMesh>();
		NickName = nickName;

		CreateCountryIcon();
		SetCountryIcon(countryAtlas.spriteList[0].name);
	}
	
	void Update () {
	}

	void CreateCountryIcon() {
		Mesh mesh = countryIcon.GetComponent<MeshFilter>().mesh;

		float width = 0.0723076923077f;
		float height = 0.0661538461538f;

		// Corners run top-left, top-right, bottom-right, bottom-left, and SetCountryIcon lists its
		// UVs in the same order so each corner gets the matching sprite corner.
		Vector3[] vertices = new Vector3[4] {    
			new Vector3(-width, height , 0 ),    
			new Vector3(width , height , 0 ),    
			new Vector3(width , -height , 0 ),    
			new Vector3(-width, -height , 0 )    
		};

		int[] triangles = new int[6] { 0, 1, 2, 0, 2, 3 };

		mesh.Clear();
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.Optimize();
		mesh.RecalculateNormals();

		MeshRenderer meshRendd = countryIcon.GetComponent<MeshRenderer>();
		meshRendd.material = countryAtlas.spriteMaterial;
	}

	public void SetCountryIcon(string sprite_name) {
		UISpriteData sprite = countryAtlas.GetSprite(sprite_name);

		// Converts the atlas pixel rect to 0–1 UVs and flips y, because NGUI counts sprite y from
		// the top. For example, on a 512 px high texture, a 32 px sprite at y = 0 spans v 0.9375 to 1.
		Rect uv_rect = new Rect((float)sprite.x / countryAtlas.texture.width, ((float)countryAtlas.texture.height - sprite.y - sprite.height) / countryAtlas.texture.height,
			(float)sprite.width / countryAtlas.texture.width, (float)sprite.height / countryAtlas.texture.height);

		Vector2[] uvs = new Vector2[] {
			new Vector2(uv_rect.xMin, uv_rect.yMax),
			new Vector2(uv_rect.xMax, uv_rect.yMax),
			new Vector2(uv_rect.xMax, uv_rect.yMin),
			new Vector2(uv_rect.xMin, uv_rect.yMin)
		};

		Mesh mesh = countryIcon.GetComponent<MeshFilter>().mesh;
		mesh.uv = uvs;
		mesh.Optimize();
	}

	/// <summary>
	/// Setting it copies the name to every outline and to me, so set it only after Start has run.
	/// </summary>
	public string NickName {
		set {
			nickName = value;

			foreach(var e in outLine) {
				e.text = nickName;
			}

			me.text = nickName;
		}

		get {
			return nickName;
		}
	}
}
