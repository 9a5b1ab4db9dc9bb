using System;
using UnityEngine;
using SimpleJSON;

public class Serializable : MonoBehaviour
{
  // Check if Static Obj
    public bool hasStaticID = false;
    // Does this object need to be serilized. For debugging only
    public bool shouldSerialize = false;
    //unique ID used for referencing
    public string uniqueID = "id";

    //----------------
    // JSON READING
    //----------------
    public virtual void Serialize(JSONClass node){ }
    public virtual void Deserialize(JSONNode data){ }

    public virtual void Serialize(JSONClass node, int n){  }
    public virtual void Deserialize(JSONNode data, int n){  }


    /// <summary>
    /// Every instance registers for saving here. Subclasses overriding Start must call base.Start.
    /// </summary>
    public virtual void Start()
   {
       SaveGameManager.instance.AddSerializableObject(this);
   }

   // Convert string to Vector3 - a little bit slower, but easy
   public static Vector3 StringToVector3(string sVector)
   {
       // A null string gives the zero vector.
       if (sVector == null) return Vector3.zero;
       // Remove the parentheses
       if (sVector.StartsWith("(") && sVector.EndsWith(")"))
       {
           // Strips Vector3.ToString-style parentheses, e.g. "(1.0, 2.0, 3.0)" becomes "1.0, 2.0,
           // 3.0". Fewer than three parts throws.
           sVector = sVector.Substring(1, sVector.Length-2);
       }

       // split the items
       string[] sArray = sVector.Split(',');

       // store as a Vector3
       Vector3 result = new Vector3(	float.Parse(sArray[0]), 
				   			            float.Parse(sArray[1]), 
				      				    float.Parse(sArray[2]));

       return result;
   }
}
