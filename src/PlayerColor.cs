using UnityEngine;
using UnityEngine.UI;

public class PlayerColor : MonoBehaviour
{
    [SerializeField] private SkinnedMeshRenderer partA;
    [SerializeField] private SkinnedMeshRenderer partB;
    [SerializeField] private SkinnedMeshRenderer partC;
    [SerializeField] private Image imagePart;

    public Color setColor;

    /*
     * Input a material and  this function sets the player color the the preferred material.
     */
    public void SetPlayerColor(Material playerColor)
    {
        // Each renderer gets the material in a different slot (0, 1 and 2), so each needs at least
        // that many material slots.
        SetNewMaterialAtIndex(partA, playerColor, 0);
        SetNewMaterialAtIndex(partB, playerColor, 1);
        SetNewMaterialAtIndex(partC, playerColor, 2);

        setColor = playerColor.color;
        
        imagePart.color = playerColor.color;
        // Keeps the colour but sets alpha to 150/255 (about 59%), so the image stays partly
        // see-through.
        imagePart.color = new Color(imagePart.color.r,imagePart.color.g,imagePart.color.b,150f/255f);
    }

    /*
 * By using a gameobject that has a renderer, change the color of the material.
 */
    private static void SetNewMaterialAtIndex(Renderer skinnedMeshRenderer, Material material,
        int index)
    {
        // The materials array is a copy, so the slot is changed on the copy and the whole array is
        // assigned back.
        Material[] replacedMaterials = skinnedMeshRenderer.materials;
        replacedMaterials[index] = material;
        skinnedMeshRenderer.materials = replacedMaterials;
    }
}
