/*
 * Base model data whose default conversion writes "empty" and reads nothing; subclasses override
 * both.
 */
using UnityEngine;

public class ModelData{

    public ModelData()
    {

    }

	public virtual string DataToJson(){
		return "empty";
	}

	public virtual void FromStringToData(string data){
	}

}
