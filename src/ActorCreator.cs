/*
 * Builds the configured cast when the object wakes. For each entry in actors it makes an empty
 * holder child named after the entry, then instantiates the entry's prefab inside that holder.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ActorCreator : MonoBehaviour
{
    [System.Serializable]
    public class Actor
    {
        public string name;
        public GameObject actor;
        [Header("Optional(not used in drama)")]
        public Vector3 position = new Vector3(0f, -1.6f, 0f);
    }
    public List<Actor> actors = new List<Actor>(1);

    void Awake()
    {
        GameObject newActor;
        Vector3 position = new Vector3(0f, -1.6f, 0f);
        for (int i = 0; i < actors.Count; i++)
        {
            newActor = new GameObject();
            newActor.transform.SetParent(transform, false);
            newActor.name = actors[i].name;
            newActor.transform.localPosition = Vector3.zero;
            // The clone is parented with worldPositionStays false, then given the entry name and a
            // fixed local offset of (0, -1.6, 0), so each actor sits at <name>/<name>.
            newActor = Instantiate(actors[i].actor, newActor.transform, false);
            newActor.name = actors[i].name;
            newActor.transform.localPosition = position;
        }
    }

    void AddNew()
    {
        actors.Add(new Actor());
    }
    void Remove(int index)
    {
        actors.RemoveAt(index);
    }
}
