/*
 * Builds and styles a Unity TextMesh on its own GameObject from inspector fields, with the text
 * taken either straight from localizableStringKey or from LocalizationManager. Awake does all the
 * setup: it loads the shared shader once, gets or adds the TextMesh and MeshRenderer, applies
 * settings through Update3dTextComponents, and then rebuilds the optional BoxCollider and
 * drop-shadow child. Materials live in a static cache keyed by font name and colour, so every
 * instance checks FindExistingFontMaterial before CreateNewFontMaterial adds a new one. Because of
 * ExecuteInEditMode, Awake also runs in the editor. SetNonLocalizableText swaps the text later
 * without running setup again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
[ExecuteInEditMode]
[AddComponentMenu("Peltaria Custom/Peltaria 3D Text")]
public class Firebrand3dText : MonoBehaviour
{
    /// <summary>
    /// Split uses this string's characters, so part [0] of a material name is the text before the
    /// first '|', which is the font name when that name has no '|'.
    /// </summary>
    private const String fontColorNameSeperator = "|||";
    /// <summary>
    /// Loaded with Resources.Load into the static textShader, which CreateNewFontMaterial assigns
    /// to every new material.
    /// </summary>
    private const string textShaderResourcesPath = "Peltaria Custom GUI 3D Text Shader";

    /// <summary>
    /// Shown as-is when useStringKeyDirectlyAsText is set; otherwise it is a lookup key, and a null
    /// or empty key leaves the current text unchanged.
    /// </summary>
    public string localizableStringKey;
    public bool useStringKeyDirectlyAsText;
    public Color textColor = new Color (0f, 0f, 0f, 1f);
    public Font font;
    public float lineSpacing = 1f;
    public TextAnchor textAnchor;
    public bool generateCollisionBox;
    public bool doNotApplyUniversalScale;

    public DropShadow dropShadow = new DropShadow ();

    [Serializable]
    public class DropShadow
    {
        public bool applyDropShadow;
        public Color dropShadowColor = new Color (0f, 0f, 0f, 1f);
        public float offsetX = .2f;
        public float offsetY = -.2f;
        /// <summary>
        /// The three offsets become the local position of the shadow child relative to this text.
        /// </summary>
        public float offsetZ = 5f;
    }

    //caching the generated 3d text objects
    private TextMesh generatedTextMesh;
    private MeshRenderer generatedRenderer;
    private BoxCollider generatedCollider;

    static private Shader textShader;
    /// <summary>
    /// Shared by every instance and only ever appended to; entries whose material has been
    /// destroyed fail the null check in FindExistingFontMaterial and are skipped.
    /// </summary>
    static private List<Material> materialList = new List<Material> ();
    /// <summary>
    /// Stored and exposed through UniversalFontScale. Nothing in this class reads it, and nothing
    /// reads doNotApplyUniversalScale.
    /// </summary>
    static private float universalSizeScaleBy = 1f;

    static public float UniversalFontScale {
        get {
            return universalSizeScaleBy;
        }
        set {
            universalSizeScaleBy = value;
        }
    }

    //for caching the drop shadow's gameobject
    private GameObject generatedDropShadowObj;

    void Awake() {
        // The static field means the shader is loaded only by the first instance to wake.
        if (!textShader) {
            textShader = (Shader)Resources.Load (textShaderResourcesPath);
        }

        generatedTextMesh = gameObject.GetComponent<TextMesh> ();
        generatedRenderer = gameObject.GetComponent<MeshRenderer> ();
        generatedCollider = gameObject.GetComponent<BoxCollider> ();

        if (!generatedTextMesh) {
            generatedTextMesh = gameObject.AddComponent<TextMesh> ();
        }

        if (!generatedRenderer) {
            generatedRenderer = gameObject.AddComponent<MeshRenderer> ();
        }

        Update3dTextComponents ();
		
        // Any existing collider is always removed and then re-added only when the flag is set, so
        // clearing generateCollisionBox takes the collider away on the next Awake.
        if (generatedCollider) {
            DestroyImmediate (generatedCollider);
            generatedCollider = null;
        }

        if (generateCollisionBox) {
            generatedCollider = gameObject.AddComponent<BoxCollider> ();
        }

        // Matches the name GenerateDropShadowObject gives; if several children match, only the
        // last one is destroyed. Rebuilding the shadow afterwards keeps repeated Awake calls from
        // stacking shadows.
        foreach (Transform child in gameObject.transform) {
            if (child.name == gameObject.name + "_DropShadow") {
                generatedDropShadowObj = child.gameObject;
            }
        }

        if (generatedDropShadowObj) {
            DestroyImmediate (generatedDropShadowObj);
            generatedDropShadowObj = null;
        }

        if (dropShadow.applyDropShadow) {
            generatedDropShadowObj = GenerateDropShadowObject ();
        }
    }

    void Update3dTextComponents() {
        if (useStringKeyDirectlyAsText) {
            generatedTextMesh.text = localizableStringKey;
        } else {
            if (!String.IsNullOrEmpty (localizableStringKey)) {
                generatedTextMesh.text = LocalizationManager.GetLocalizedString (localizableStringKey);
            }
        }
        generatedTextMesh.offsetZ = 0f;
        generatedTextMesh.characterSize = 1f;
        generatedTextMesh.lineSpacing = lineSpacing;
        generatedTextMesh.anchor = textAnchor;
        generatedTextMesh.alignment = TextAlignment.Left;
        generatedTextMesh.tabSize = 4f;
        // Zero tells TextMesh to use the font's default size; the scale comes from characterSize
        // and the transform instead.
        generatedTextMesh.fontSize = 0;
        
        //Set FontStyle to normal regardless of global fontStyle setting.
        generatedTextMesh.fontStyle = FontStyle.Normal;
        generatedTextMesh.font = font;

        generatedRenderer.castShadows = false;
        generatedRenderer.receiveShadows = false;
        
        if (font) {
            // Reusing a cached material lets every text with the same font and colour share one
            // material; a new one is created only on a miss.
            generatedRenderer.sharedMaterial = FindExistingFontMaterial (font, textColor);
            if (!generatedRenderer.sharedMaterial) {
                generatedRenderer.sharedMaterial = CreateNewFontMaterial (font, textColor);
            }
        }
    }

    Material FindExistingFontMaterial(Font targetFont, Color targetColor) {
        Material existingCachedMaterial = null;
        foreach (Material material in materialList) {
            // A match needs both the font-name prefix and exact colour equality; a colour
            // differing in any channel yields a new material.
            if (material && material.name.Split (fontColorNameSeperator.ToCharArray ()) [0] == targetFont.name && material.color == targetColor) {
                existingCachedMaterial = material;
                break;
            }
        }

        return existingCachedMaterial;
    }

    Material CreateNewFontMaterial(Font targetFont, Color targetColor) {
        Material material = new Material (targetFont.material);
        material.color = targetColor;
        material.shader = textShader;
        // For font "Arial" the name is "Arial|||" followed by the colour's text, which is the form
        // the lookup above splits.
        material.name = (String.Format ("{0}{1}{2}", targetFont.name, fontColorNameSeperator, targetColor.ToString ()));

        materialList.Add (material);

        return material;
    }

    GameObject GenerateDropShadowObject() {
        GameObject shadow = new GameObject (gameObject.name + "_DropShadow");
        shadow.transform.parent = gameObject.transform;
        shadow.transform.localPosition = new Vector3 (dropShadow.offsetX, dropShadow.offsetY, dropShadow.offsetZ);
        shadow.transform.localScale = new Vector3 (1f, 1f, 1f);
        shadow.transform.localRotation = new Quaternion (0, 0, 0, 1);

        TextMesh shadowTextMesh = shadow.AddComponent<TextMesh> ();
        MeshRenderer shadowRenderer = shadow.AddComponent<MeshRenderer> ();

        // Copies the text as it stands at creation; afterwards only SetNonLocalizableText updates
        // the shadow.
        shadowTextMesh.text = generatedTextMesh.text;
        shadowTextMesh.offsetZ = 0f;
        shadowTextMesh.characterSize = 1f;
        shadowTextMesh.lineSpacing = lineSpacing;
        shadowTextMesh.anchor = generatedTextMesh.anchor;
        shadowTextMesh.alignment = TextAlignment.Left;
        shadowTextMesh.tabSize = 4f;
        shadowTextMesh.fontSize = 0;
        shadowTextMesh.fontStyle = FontStyle.Normal;
        shadowTextMesh.font = font;

        shadowRenderer.castShadows = false;
        shadowRenderer.receiveShadows = false;
        // Uses the same font+colour cache as the main text, so shadows of one colour share a
        // material; with no font assigned, the renderer keeps its material as the main text does.
        if (font) {
            shadowRenderer.sharedMaterial = FindExistingFontMaterial (font, dropShadow.dropShadowColor);
            if (!shadowRenderer.sharedMaterial) {
                shadowRenderer.sharedMaterial = CreateNewFontMaterial (font, dropShadow.dropShadowColor);
            }
        }

        return shadow;
    }

    /// <summary>
    /// Used for changing the 3dText to a one time string and update the 3D Text object immediately
    /// </summary>
    /// <param name="newText">The non-localizable text to use</param>
    public void SetNonLocalizableText(string newText) {
        TextMesh mainTextMesh = gameObject.GetComponent<TextMesh> ();
        // Storing the text as the key with direct use switched on means a later
        // Update3dTextComponents shows this same text instead of looking it up.
        useStringKeyDirectlyAsText = true;

        TextMesh dropShadowTextMesh = null;
        // Takes child 0 to be the drop shadow; whatever TextMesh sits on that child receives the
        // new text.
        if (gameObject.transform.childCount > 0 && gameObject.transform.GetChild (0) != null) {
            dropShadowTextMesh = gameObject.transform.GetChild (0).gameObject.GetComponent<TextMesh> ();
        }

        localizableStringKey = newText;
        mainTextMesh.text = newText;

        if (dropShadowTextMesh) {
            dropShadowTextMesh.text = newText;
        }
    }
}
