/*
 * Editor-creatable asset that stores an actor's name, color and talk sound name.
 */
using UnityEngine;



[CreateAssetMenu(fileName = "New actor", menuName = "ScriptableObjects/Actor", order = 1)]
public class Actor : ScriptableObject
{   
   public string actorName;
   public Color actorColor;
   public string talkSound;
}
