/*
 * Recolors a character: ChangeSkinColor gives one color to every Anima2D sprite mesh in skinBody
 * and every sprite renderer in skinFace, and ChangeLipsColor gives a color to every renderer in
 * lips.
 */
using UnityEngine;

namespace TemplateStory
{
    public class ActorSkinControl : MonoBehaviour
    {
        public Material skinMaterial;

        [Header("SpriteMeshes with skin:")]
        public Anima2D.SpriteMeshInstance[] skinBody;

        [Header("SpriteRenderers with skin:")]
        public SpriteRenderer[] skinFace;

        [Header("SpriteRenderers for lips:")]
        public SpriteRenderer[] lips;

        //----------------------------------------------
        public void ChangeSkinColor(Color skinColor)
        {
            foreach (Anima2D.SpriteMeshInstance skinPart in skinBody)
            {
                skinPart.color = skinColor;
            }

            foreach (SpriteRenderer skinFacePart in skinFace)
            {
                // Each assigned color tints that part's sprite; parts outside these arrays keep
                // their color, and empty arrays change nothing.
                skinFacePart.color = skinColor;
            }
        }
        //----------------------------------------------
        public void ChangeLipsColor(Color lipsColor)
        {
            foreach (SpriteRenderer lip in lips)
            {
                lip.color = lipsColor;
            }
        }
    }
}
