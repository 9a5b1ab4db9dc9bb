using UnityEngine;

/// <summary>
///The model is a core component of the MVC Engine that handle all logical side of your project.
///The model saves an information to its own class that represents his data.
///Also the model is responsible for data storage, using local storage or comunicating with server DB.
/// </summary>
public class Model : MonoBehaviour{

    public ModelData data = new ModelData();

    //Set default data for the model
    public virtual void setDefaultData()
    {

    }

    /// <summary>
    /// The file name is the full type name, so each Model subclass owns one file. When there is no
    /// file, Saver.load returns "{}". The result is saved again right away.
    /// </summary>
    public void LoadLocalData()
    {
        string loadData = Saver.load(GetType().ToString(), "json");
        data.FromStringToData(loadData);
        SaveModel();
    }

    public virtual bool LoadFromDataBase(string data)
    {
        return false;
    }

    public virtual void AfterLoad()
    {

    }

    /// <summary>
    /// With the base ModelData, the file holds the text empty.
    /// </summary>
    public void SaveModel()
    {
        Saver.save(data.DataToJson(), GetType().ToString(), "json");
    }

	public ModelData GetData(){
		return data;
	}



}
