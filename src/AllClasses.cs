/*
 * Holds one save-game snapshot as a serializable object and manages the files and PlayerPrefs keys
 * around it. Game code fills the snapshot through the Set methods. Save then writes the whole
 * object with BinaryFormatter to a path, and the static Load reads it back. The static helpers
 * share one PlayerPrefs key for the active slot, and every per-slot file path is built from it, so
 * SetCurrentSlot redirects the path and map-fog helpers. Companion serializable types carry
 * inventory entries and weather state inside the snapshot.
 */
using System;
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using Survival.Interface.Game.Quests;
using Survival.Building;

/// <summary>
/// BinaryFormatter walks every field, so each field type, including list and dictionary contents,
/// must itself be serializable or Serialize throws.
/// </summary>
[Serializable]
public class SaveLoad
{
	public SerializableVector3 bedPosition;
    /// <summary>
    /// Assigning Vector3.zero relies on a conversion from Vector3 into SerializableVector3, the
    /// same conversion SetPlayer uses.
    /// </summary>
    public SerializableVector3 diePosition = Vector3.zero;
    public SerializableVector3 playerPosition;
	public SerializableQuaternion playerRotation;
    public List<SavePlayerItems> PlayerItems;
    public int[] fastItems;
    public PlayerSkill[] playerSkills;
    public float[] playerStats;
    public int BagSize;

    public long time;

    /// <summary>
    /// Holds DateTime.ToBinary output from SetCycle; DateTime.FromBinary turns it back into the
    /// date, with its kind.
    /// </summary>
    public long Cycle;
    public SaveWeather Weather;

    public bool isFirst;

    public int Deads;
    public int Kills;
    public int Builds;

    public int DaysCount;

    public List<QuestProgress> questProgress;
    public List<ResourceDespawed> despawnResource;
    public List<ResourceDespawed> despawnAnimals;
    public List<ResourceDespawed> despawnChest;

    public Dictionary<int, ChestInteract> interactChest;

    public Dictionary<int, BuildingTemplate> buildings;

    public Dictionary<int, DropBox> boxs;
    public Dictionary<int, DropBox> chests;

    public bool TutorialQuest = true;

    public int TutorialStep = -1;
    
    public void Save(string path)
    {

        // The timestamp goes to the current slot whatever path is given; with no slot chosen yet
        // that is slot -1, so it lands under key SaveTimeSlot-1.
        int slot = GetCurrentSlot();
		SetSaveTimeSlot(slot, System.DateTime.Now.ToString());

        // FileMode.Create replaces any earlier save at the path rather than appending to it.
        using (FileStream fs = new FileStream(path, FileMode.Create))
		{
			BinaryFormatter bf = new BinaryFormatter();
			bf.Serialize(fs, this);
		}
	}

	public static SaveLoad Load(string path)
	{
		// FileMode.Open throws if the file is absent; the as cast gives null instead of throwing
		// when the stream holds some other type.
		using (FileStream fs = new FileStream(path, FileMode.Open))
		{
			BinaryFormatter bf = new BinaryFormatter();
			return bf.Deserialize(fs) as SaveLoad;
		}
	}

	public void SetPlayer(Vector3 pos, Quaternion rotat)
	{
		playerPosition = pos;
		playerRotation = rotat;
	}

    public void SetPlayerItems(List<PlayerItemsTemplate> Items)
    {
        // Builds a fresh list on every call, replacing the previous one, and flattens each
        // template to its id, object id, count, durability and equip flag, so the live template
        // objects are not serialized.
        PlayerItems = new List<SavePlayerItems>();
        foreach (PlayerItemsTemplate it in Items)
        {
            SavePlayerItems temp = new SavePlayerItems();
            temp.itemTemplateId = it.itemInfo.itemId;
            temp.itemObjectId = it.itemObjectId;
            temp.itemCount = it.itemCount;
            temp.itemDurability = it.itemDurability;
            temp.isEquipped = it.isEquipped;

            PlayerItems.Add(temp);
        }
    }

    public void SetFastItem(int[] array)
    {    
        // Like the setters below, stores the caller's array or collection itself, so changes made
        // to it before Save are written too.
        fastItems = array;
    }

    public void SetPlayerSkill(PlayerSkill[] skills)
    {
        playerSkills = skills;
    }

    public void SetPlayerStat(float[] stats)
    {
        playerStats = stats;
    }

    public void SetBagSize(int size)
    {
        BagSize = size;
    }

    public void SetTime(long t)
    {
        time = t;
    }

    public void SetCycle(System.DateTime cycle)
    {
        Cycle = cycle.ToBinary();
    }

    public void SetWeather(SaveWeather saveWeather)
    {
        Weather = saveWeather;
    }

    public void SetDespawnResource(List<ResourceDespawed> despawn)
    {
        despawnResource = despawn;
    }

    public void SetDespawnAnimals(List<ResourceDespawed> despawn)
    {
        despawnAnimals = despawn;
    }

    public void SetDespawnChest(List<ResourceDespawed> despawn)
    {
        despawnChest = despawn;
    }

    public void SetInteractChest(Dictionary<int, ChestInteract> interactChest)
    {
        this.interactChest = interactChest;
    }

    public void SetDropBox(Dictionary<int, DropBox> boxs)
    {
        this.boxs = boxs;
    }

    public void SetBuildings(Dictionary<int, BuildingTemplate> buildings)
    {
        this.buildings = buildings;
    }

    public void SetQuestProgress(List<QuestProgress> progress)
    {
        this.questProgress = progress; 
    }

    public List<QuestProgress> GetQuestProgress()
    {
        return this.questProgress;
    }

    public static string GetCurrentPath()
    {
        return GetPath(GetCurrentSlot());
    }


    public static string GetPath(int id)
    {
        // Example: id 3 gives persistentDataPath + "/Save3"; companion files add "_Screen.png" or
        // "_Map.png" to this.
        return Application.persistentDataPath + "/Save" + id;
    }

    public static int GetCurrentSlot()
    {
        // On first use stores -1 to mean no slot is chosen and persists it, so callers see -1
        // until SetCurrentSlot runs.
        if (!PlayerPrefs.HasKey("CurrentSlot"))
        {
            PlayerPrefs.SetInt("CurrentSlot", -1);
            PlayerPrefs.Save();
        }
        return PlayerPrefs.GetInt("CurrentSlot");
    }

    public static void SetCurrentSlot(int id)
    {
        PlayerPrefs.SetInt("CurrentSlot", id);
        PlayerPrefs.Save();
    }

	public static string GetSaveTimeSlot(int id)
	{
		// A slot never stamped is created with an empty string, which sets it apart from a saved
		// slot holding the DateTime.Now text written by Save.
		if (!PlayerPrefs.HasKey("SaveTimeSlot" + id))
		{
			PlayerPrefs.SetString("SaveTimeSlot" + id, string.Empty);
			PlayerPrefs.Save();
		}
		return PlayerPrefs.GetString("SaveTimeSlot" + id);
	}

	public static void SetSaveTimeSlot(int id, string time)
	{
		PlayerPrefs.SetString("SaveTimeSlot" + id, time);
		PlayerPrefs.Save();
	}

    public static Sprite LoadScreanShot(int id)
    {
        string path = GetPath(id) + "_Screen.png";

        // Throws if the screenshot file is missing. The texture starts at screen size, but
        // LoadImage resizes it to the PNG's own size, which is why the sprite rect reads
        // tex2D.width and height after loading; the pivot is the centre.
        byte[] bytes = File.ReadAllBytes(path);
        Texture2D tex2D = new Texture2D(Screen.width, Screen.height);
        tex2D.LoadImage(bytes);

        return Sprite.Create(tex2D, new Rect(0.0f, 0.0f, tex2D.width, tex2D.height), new Vector2(0.5f, 0.5f));
	}


    public static void SaveMapFog(Texture2D tex)
    {
        string path = GetCurrentPath() + "_Map.png";
        SaveTexture2D(tex, path);
    }

    public static Texture2D LoadMapFog()
    {
        Texture2D tex2D;

        string path = GetCurrentPath() + "_Map.png";

        // A slot with no fog file gets a copy of the UI/MapFogMask resource, written to disk at
        // once so later loads take the else branch; copying the pixels into a new texture leaves
        // the shared resource asset unchanged.
        if (!File.Exists(path))
        {
            Texture2D tex = Resources.Load<Texture2D>("UI/MapFogMask");
            tex2D = new Texture2D(tex.width, tex.height);
            tex2D.SetPixels(tex.GetPixels());
            tex2D.Apply();

            SaveTexture2D(tex2D, path);
		}
		else
		{
            byte[] bytes = File.ReadAllBytes(path);
	        // 128 by 128 is only a starting size; LoadImage replaces it with the stored PNG's
	        // dimensions.
	        tex2D = new Texture2D(128, 128);
			tex2D.LoadImage(bytes);
		}
		return tex2D;
	}

    public static void DeleteMapFog()
    {
        string path = GetCurrentPath() + "_Map.png";
        // File.Delete raises no error when the file does not exist, so a slot that never wrote fog
        // passes through.
        File.Delete(path);
    }

    public static void SaveTexture2D(Texture2D tex, string path)
    {
        using (FileStream fs = new FileStream(path, FileMode.Create))
        {
            BinaryWriter binary = new BinaryWriter(fs);
            // BinaryWriter.Write(byte[]) writes the bytes with no length prefix, so the file is a
            // plain PNG that File.ReadAllBytes plus LoadImage can read back.
            binary.Write(tex.EncodeToPNG());
            binary.Close();
        }
    }
}

/// <summary>
/// One inventory entry as stored in a save, holding only ints and a bool so it serializes without
/// the live item template.
/// </summary>
[Serializable]
public class SavePlayerItems
{
    public int itemTemplateId;
    public int itemObjectId;
    public int itemCount;
    public int itemDurability;
    public bool isEquipped;

    public SavePlayerItems()
    {
        
    }

    /// <summary>
    /// Copies another entry but with the given count and itemObjectId set to 0; an entry of 10
    /// copied with count 4 gives a 4-count entry with object id 0.
    /// </summary>
    public SavePlayerItems(SavePlayerItems item, int count)
    {
        itemTemplateId = item.itemTemplateId;
        itemObjectId = 0;
        itemCount = count;
        itemDurability = item.itemDurability;
        isEquipped = item.isEquipped;
    }

    /// <summary>
    /// Produces one line such as " itemTemplateId 5 itemObjectId 0 itemCount 4 itemDurability 100
    /// isEquipped False", with a leading space.
    /// </summary>
    public override string ToString()
    {
        string text = string.Empty;
        text += " itemTemplateId " + itemTemplateId;
        text += " itemObjectId " + itemObjectId;
        text += " itemCount " + itemCount;
        text += " itemDurability " + itemDurability;
        text += " isEquipped " + isEquipped;
        return text;
    }
}

/// <summary>
/// Weather state kept in SaveLoad.Weather; timer starts at 30 in a snapshot that never sets it.
/// </summary>
[Serializable]
public class SaveWeather
{
    public float timer = 30f;
    public TOD_CloudType Clouds;
    public TOD_WeatherType Weather;
    public bool isRainNow;
    public bool changeWeather;
    public int countWeather;

    public float rainRangeIntensity;
    public float rainintensity;
    public float rainFogRange;
}

public class SavePoint : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
