using UnityEngine;

namespace TemplateStory
{
    /// <summary>
    /// Drives one rigged actor: avatar parts are switched by key (the index into each list of
    /// outfits), tints go to its ActorSkinControl, emotions are the child faces of emotions, and
    /// talking is the Animator's "Talk" bool.
    /// </summary>
    public class ActorControl : MonoBehaviour
    {
        public GameObjectList[] hairTypes;
        public GameObjectList[] clothes;
        public GameObjectList[] accessories;
        public Anima2D.SpriteMeshInstance[] hair;
        public SpriteRenderer[] eyes;
        /// <summary>
        /// Holds one face per emotion, named like the story's emotions ("Neutral", "Joy").
        /// </summary>
        public Transform emotions;
        public GameObject bowWepon;
        public GameObject helmet;

        private Vector3 startPosition;

        private void Start()
        {
            // Taken at Start, after SceneCreator has placed the actor.
            startPosition = transform.localPosition;
            if (bowWepon != null)
            {
                SetMeBowWepon(GlobalVariables.strWeponBowOnMe);
            }
        }

        private static void ShowOnly(GameObjectList[] lists, string key)
        {
            for (int i = 0; i < lists.Length; i++)
            {
                foreach (GameObject part in lists[i].outfit)
                {
                    part.SetActive(i.ToString() == key);
                }
            }
        }

        public void SetHair(HairType hairType)
        {
            ShowOnly(hairTypes, hairType.idHairType);
        }

        public void SetClothes(string idClothes)
        {
            ShowOnly(clothes, idClothes);
        }

        public void SetAccessories(HairAccessories hairAccessories)
        {
            ShowOnly(accessories, hairAccessories.idAccessories);
        }

        public void SetHairColor(MyColor color)
        {
            foreach (Anima2D.SpriteMeshInstance part in hair)
            {
                part.color = color.col;
            }
        }

        public void SetEyeColor(Color color)
        {
            foreach (SpriteRenderer eye in eyes)
            {
                eye.color = color;
            }
        }

        public void SetSkinColor(Color color)
        {
            GetComponentInChildren<ActorSkinControl>().ChangeSkinColor(color);
        }

        public void SetLipsColor(Color color)
        {
            GetComponentInChildren<ActorSkinControl>().ChangeLipsColor(color);
        }

        public void ChangeEmotion(string emotion)
        {
            foreach (Transform face in emotions)
            {
                face.gameObject.SetActive(face.name == emotion);
            }
        }

        public void Talk(bool isTalking)
        {
            GetComponentInChildren<Animator>().SetBool("Talk", isTalking);
        }

        /// <summary>
        /// Undoes MoveActor's shifts.
        /// </summary>
        public void ResetLocalPosition()
        {
            transform.localPosition = startPosition;
        }

        public void SetMeBowWepon(string active)
        {
            bowWepon.SetActive(active == "On");
        }

        public void SetHiroHelmet(string active)
        {
            helmet.SetActive(active == "On");
        }
    }
}
