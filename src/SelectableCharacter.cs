/*
 * Holds one selectable character's display data and its spawned instance. Instantiate loads the
 * prefab from Resources, places and scales it, and attaches a SelectMorphable. For a locked
 * character given a material, it first saves each renderer's material so RestoreOriginalMaterials
 * can put them back. BlowUp and BlowDown need Instantiate to have run first.
 */
using UnityEngine;

public class SelectableCharacter
{
    public Vector3 Scale;

    public string PrefabPath;

    public Vector3 OriginalPosition;

    public string Name;

    public string Codename;

    public GameObject Instance;

    public bool BlownUp;

    public bool IsEnabled;

    public Material[] originalMaterials; 

    public SelectableCharacter(string name, string codename, string prefabPath, float scale)
    {
        Scale = new Vector3(scale, scale, scale);
        PrefabPath = prefabPath;
        Name = name;
        Codename = codename;
        // Read once at construction, so it does not follow later unlocks.
        IsEnabled = SettingsManager.IsCharacterEnabled(Codename);
    }

    public GameObject Instantiate(Vector3 position)
    {
        return this.Instantiate(position, null);
    }

    //Restores the materials from the enabled state
    public void RestoreOriginalMaterials()
    {
        if (originalMaterials == null) {
            Debug.LogError("Original materials not initialized");
            return;
        }

        var allRenderers = Instance.GetComponentsInChildren<Renderer>(); 
        // Relies on the renderers coming back in the same order as when the materials were saved.
        for (var i = 0; i < allRenderers.Length; i++) {
            allRenderers[i].material = originalMaterials[i];
        }
    }

    public GameObject Instantiate(Vector3 position, Material disabledCharacterMaterial)
    {
        this.OriginalPosition = position;
        Instance = UnityEngine.Object.Instantiate(Resources.Load(PrefabPath) as GameObject, position, Quaternion.Euler(new Vector3(0.0f, 140.0f, 0.0f))) as GameObject;

        if (disabledCharacterMaterial != null && !IsEnabled) {
            var allRenderers = Instance.GetComponentsInChildren<Renderer>(); 
            originalMaterials = new Material[allRenderers.Length];

            for (var i = 0; i < allRenderers.Length; i++) {
                originalMaterials[i] = allRenderers[i].material;
                allRenderers[i].material = disabledCharacterMaterial;
            }
        }

        Instance.transform.localScale = Scale;

        this.morphable = Instance.AddComponent<SelectMorphable>();

        return Instance;
    }
 
    SelectMorphable morphable;

    public void BlowUp()
    {
        BlownUp = true;
        // Grows from the current scale to 2.5 times the base scale, so a base scale of 0.4 ends at
        // 1.0.
        morphable.Morph(Instance.transform.localScale, Scale * 2.5f);
    }

    public void BlowDown(float currentXOffset)
    {
        BlownUp = false;
        // Cancels any grow in progress and snaps back to base size at its place in the shifted
        // row.
        morphable.StopMorphing();
        Instance.transform.localScale = Scale;
        Instance.transform.position = OriginalPosition + new Vector3(currentXOffset, 0f, 0f);  
    }
}
