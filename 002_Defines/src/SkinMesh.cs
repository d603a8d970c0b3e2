/*
 * Keeps handles to a player model's mesh parts and skeleton bones in one array indexed by the
 * PART_ constants, and switches their visibility and material colours. InitParts fills the array
 * from named children, using a larger mesh set when bHigh is true. objParts must be filled before
 * Start runs, because Start hides the meshes through SetVisible, which indexes the array.
 */
using UnityEngine;

public class SkinMesh : MonoBehaviour {

    /// <summary>
    /// Indexes 0 to 6 are mesh parts with renderers, and 7 to 18 are bone objects. The visibility
    /// and colour methods here touch only the mesh entries.
    /// </summary>
    public const int PART_BODY = 0;
    public const int PART_LEG = 1;
    public const int PART_SHOES = 2;
    public const int PART_SKIN = 3;
    public const int PART_GLOVES = 4;
    public const int PART_FACE = 5;
    public const int PART_HAIR = 6;
    public const int PART_BONE_ROOT = 7;
    public const int PART_BONE_HEAD = 8;
    public const int PART_BONE_RHAND = 9;
    public const int PART_BONE_NECK = 10;
    public const int PART_BONE_SPINE = 11;
    public const int PART_BONE_LEFT_FOOT = 12;
    public const int PART_BONE_RIGHT_FOOT = 13;
    public const int PART_BONE_LEFT_ELBOW = 14;
    public const int PART_BONE_RIGHT_ELBOW = 15;
    public const int PART_BONE_LEFT_SHOULDER = 16;
    public const int PART_BONE_RIGHT_SHOULDER = 17;
    public const int PART_BONE_PELVIS = 18;

    /// <summary>
    /// The array size covers every PART_ index, 0 through 18.
    /// </summary>
    private const int NUM_PARTS_HIGH = 19;

    public GameObject[] objParts;
    public bool bHigh = false;
    public bool bVisible = false;
	// Use this for initialization
	void Awake () {

    }

	void Start () {
        SetVisible(false);
	}

    public void InitParts()
    {
        // Allocates a fresh array on each call, replacing any earlier handles.
        objParts = new GameObject[NUM_PARTS_HIGH];
        if (bHigh)
        {
            objParts[0] = transform.FindChild("body_HIGH").gameObject;
            objParts[3] = transform.FindChild("skin_HIGH").gameObject;
            objParts[4] = transform.FindChild("gloves_HIGH").gameObject;
            // Face and hair are optional in the high model and stay null when absent. The other
            // high parts must exist, because a null FindChild result throws on .gameObject.
            if (transform.FindChild("face_HIGH") != null)
            {
                objParts[5] = transform.FindChild("face_HIGH").gameObject;
            }
            objParts[1] = transform.FindChild("leg_HIGH").gameObject;
            objParts[2] = transform.FindChild("shoes_HIGH").gameObject;
            Transform hairTrans = transform.FindChild("hair_HIGH");
            if (hairTrans != null)
            {
                objParts[6] = hairTrans.gameObject;
            }
        }
        else
        {
            // The low model sets only body, skin, gloves and face; leg, shoes and hair stay null.
            objParts[0] = transform.FindChild("body_All").gameObject;
            objParts[3] = transform.FindChild("skin").gameObject;
            objParts[4] = transform.FindChild("gloves").gameObject;
            objParts[5] = transform.FindChild("face").gameObject;
        }

        objParts[7] = transform.FindChild("Bip01").gameObject;
        // Bone lookups follow the Bip01 hierarchy. Index 9 points at a finger joint under the
        // right hand, not the hand node itself.
        objParts[8] = transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 Head").gameObject;
        objParts[9] = transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bip01 R Finger1/Bip01 R Finger11").gameObject;
        objParts[PART_BONE_NECK] = transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck").gameObject;
        objParts[PART_BONE_SPINE] = transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1").gameObject;
        objParts[PART_BONE_LEFT_FOOT] = transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 L Thigh/Bip01 L Calf/Bip01 L Foot").gameObject;
        objParts[PART_BONE_RIGHT_FOOT] = transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 R Thigh/Bip01 R Calf/Bip01 R Foot").gameObject;
        objParts[PART_BONE_LEFT_ELBOW] = transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm").gameObject;
        objParts[PART_BONE_RIGHT_ELBOW] = transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm").gameObject;
        objParts[PART_BONE_LEFT_SHOULDER] = transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm").gameObject;
        objParts[PART_BONE_RIGHT_SHOULDER] = transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Spine2/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm").gameObject;
        objParts[PART_BONE_PELVIS] = transform.FindChild("Bip01/Bip01 Pelvis").gameObject;

        // Covers indexes 0 to 6 only, giving each mesh part that exists the vertex-lit shader and
        // skipping the bones.
        for (int i = 0; 6 >= i; i++)
        {
            if (objParts[i] != null)
            {
                objParts[i].renderer.material.shader = Shader.Find("AM_Shader/VertexLit");
            }
        }
    }

    /// <summary>
    /// The null checks let this work for both the high and the low part sets.
    /// </summary>
    public void SetVisible(bool bV)
    {
        bVisible = bV;

        if (objParts[0] != null)
        {
            objParts[0].renderer.enabled = bVisible;
        }

        if (objParts[3] != null)
        {
            objParts[3].renderer.enabled = bVisible;
        }
        if (objParts[4] != null)
        {
            objParts[4].renderer.enabled = bVisible;
        }

        if (objParts[5] != null)
        {
            objParts[5].renderer.enabled = bVisible;
        }

        if (objParts[6] != null)
        {
            objParts[6].renderer.enabled = bVisible;
        }

        if (objParts[1] != null)
        {
            objParts[1].renderer.enabled = bVisible;
        }

        if (objParts[2] != null)
        {
            objParts[2].renderer.enabled = bVisible;
        }
    }
    /// <summary>
    /// On the high model only the face is optional. On the low model only the four parts it sets
    /// are coloured, so the null leg and shoes entries are never read.
    /// </summary>
    public void SetEmission(Color col)
    {
        if (bHigh)
        {
            objParts[0].renderer.material.SetColor("_Emission", col);
            objParts[3].renderer.material.SetColor("_Emission", col);
            objParts[4].renderer.material.SetColor("_Emission", col);
            if (objParts[5] != null)
            {
                objParts[5].renderer.material.SetColor("_Emission", col);
            }
            objParts[1].renderer.material.SetColor("_Emission", col);
            objParts[2].renderer.material.SetColor("_Emission", col); 
        }
        else
        {
            objParts[0].renderer.material.SetColor("_Emission", col);
            objParts[3].renderer.material.SetColor("_Emission", col);
            objParts[4].renderer.material.SetColor("_Emission", col);
            objParts[5].renderer.material.SetColor("_Emission", col); 
        }
        
    }

	/// <summary>
	/// Follows the same part selection as SetEmission, but writes the _Diffuse colour.
	/// </summary>
	public void SetDiffuse(Color col)
	{
		if (bHigh)
		{
			objParts[0].renderer.material.SetColor("_Diffuse", col);
			objParts[3].renderer.material.SetColor("_Diffuse", col);
			objParts[4].renderer.material.SetColor("_Diffuse", col);
			if (objParts[5] != null)
			{
				objParts[5].renderer.material.SetColor("_Diffuse", col);
			}
			objParts[1].renderer.material.SetColor("_Diffuse", col);
			objParts[2].renderer.material.SetColor("_Diffuse", col); 
		}
		else
		{
			objParts[0].renderer.material.SetColor("_Diffuse", col);
			objParts[3].renderer.material.SetColor("_Diffuse", col);
			objParts[4].renderer.material.SetColor("_Diffuse", col);
			objParts[5].renderer.material.SetColor("_Diffuse", col); 
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
