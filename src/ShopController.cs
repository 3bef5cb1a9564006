using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hats shop: shows the no-ads price and dresses the preview skull and hat that
/// HatsController builds, in their own materials when the hat is available or all in the dark
/// _UnavailableMaterial when it is not.
/// </summary>
public class ShopController : MonoBehaviour
{
    public static ShopController instance;

    [SerializeField] private Text _NoAdsPriceText;

    [Header("Preview")]
    [SerializeField] private Renderer _SkullRenderer;
    [SerializeField] private Material _UnavailableMaterial;

    private Material[] _skullMaterials;

    /// <summary>
    /// Keeps the first instance; a later duplicate removes only this component, not its GameObject.
    /// The skull's own materials are kept here, before anything can darken them.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            _skullMaterials = _SkullRenderer.materials;
        }
        else
        {
            Destroy(this);
        }
    }

    public void SetPriceToNoAds(string price)
    {
        _NoAdsPriceText.text = price;
    }

    public void GiveUnavailableHatMaterials(Renderer hatRenderer)
    {
        GiveUnavailableMaterials(hatRenderer);
    }

    public void GiveUnavailableSkullMaterials()
    {
        GiveUnavailableMaterials(_SkullRenderer);
    }

    public void GiveAvailableSkullMaterials()
    {
        _SkullRenderer.materials = _skullMaterials;
    }

    /// <summary>
    /// hatNr is the hat's slot in HatsController. Its preview is a fresh copy of that hat's prefab,
    /// made just before this call, so it already wears the hat's own materials and keeps them.
    /// </summary>
    public void GiveAvailableHatMaterials(int hatNr)
    {
    }

    private void GiveUnavailableMaterials(Renderer target)
    {
        Material[] materials = new Material[target.materials.Length];
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i] = _UnavailableMaterial;
        }
        target.materials = materials;
    }
}
