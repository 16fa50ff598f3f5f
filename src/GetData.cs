/*
 * Builds a fixed list of twelve animals and loads their art and sound from Unity Resources by
 * file-name convention. The constructor fills Animals in a fixed order, and GetSprite_Main then
 * gives each animal its button sprite. The other getters build paths from an English name, while
 * GetSprite_Game searches the "InGame" sprites loaded once per instance by name suffix.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GetData
{
    public List<AnimalData> Animals = new List<AnimalData>();
    /// <summary>
    /// Field initializers run before the constructor body, so these sprites load whenever a GetData
    /// is created.
    /// </summary>
    Sprite[] GameCardSprites = Resources.LoadAll<Sprite>("InGame");
    public bool[] IsAnimalUsing;

    public GetData()
    {
        string[] EngNameList = new string[12] { "fox", "gorilla", "dolphin", "marten", "bear", "otter",
                                                "crane", "rhinoceros", "chimpanzee", "tiger", "horse", "elephant" };

        for (int i = 0; i < EngNameList.Length; i++)
        {
            Animals.Add(new AnimalData(EngNameList[i]));
        }
    }

    public AnimalData FindAnimal(string name)
    {
        foreach (AnimalData temp in Animals)
        {
            // Matching is by substring and the first hit in list order wins, so "o" returns "fox";
            // no match gives null.
            if (temp.mNameEng.Contains(name))
            {
                return temp;
            }
        }
        return null;
    }

    public int ListLength()
    {
        return Animals.Count;
    }

    public void GetSprite_Main()
    {
        foreach (AnimalData temp in Animals)
        {
            // The folder is reloaded for every animal; each takes the first sprite whose name
            // contains its English name and keeps its earlier sprite if none does.
            Sprite[] tempSprite = Resources.LoadAll<Sprite>("Animals_Btn");
            foreach (Sprite temp2 in tempSprite)
            {
                if (temp2.name.Contains(temp.mNameEng))
                {
                    temp.SetSprite_Btn(temp2);
                    break;
                }
            }
        }
    }

    public Sprite[] GetSprite_Actions(string engName, int index)
    {
        Sprite[] SpriteToReturn = new Sprite[3];
        // The zero-based index becomes one-based, so "fox" with index 0 loads "AnimalActions/fox
        // character_01-1" through "-3"; assets not found leave null entries.
        index++;
        for (int i = 0; i < 3; i++)
        {
            SpriteToReturn[i] = Resources.Load<Sprite>("AnimalActions/" + engName + " character_0" + index + "-" + (i + 1));
        }
        if (SpriteToReturn != null)
        {
            return SpriteToReturn;
        }
        else
        {
            return null;
        }
    }

    public Sprite GetSprite_Name(string engName)
    {
        Debug.Log("AnimalNames/" + engName + " name");

        return Resources.Load<Sprite>("AnimalNames/" + engName + " name");
    }

    public Sprite GetSprite_Back(string engName)
    {
        return Resources.Load<Sprite>("AnimalBackground/" + engName + " background 720x1080");
    }

    public Sprite[] GetSprite_Picture(string engName)
    {
        Sprite[] SpriteToReturn = new Sprite[3];
        SpriteToReturn[0] = Resources.Load<Sprite>("AnimalPictures/" + engName + " picture_01");
        SpriteToReturn[1] = Resources.Load<Sprite>("AnimalPictures/" + engName + " picture_02");
        SpriteToReturn[2] = Resources.Load<Sprite>("AnimalPictures/" + engName + " picture_03");

        return SpriteToReturn;
    }

    public AudioClip GetSound(string engName)
    {
        return Resources.Load<AudioClip>("AnimalSound/" + engName + " sound");
    }

    public Sprite[] GetSprite_Game(string engName, int index)
    {
        index++;
        int count = 0;
        Sprite[] SpriteToReturn = new Sprite[3];
        foreach (Sprite temp in GameCardSprites)
        {
            if (temp.name.Contains(engName))
            {
                // The last four characters encode set and frame: a name ending "02-3" is set 2,
                // frame 3, matched when index is 1; the third character is not read.
                string tempstring = temp.name.Substring(temp.name.Length - 4, 4);

                Debug.Log("item in GameCardSprites. Name : " + temp + " ////  " + index + "////" + int.Parse(tempstring.Substring(0, 2)));
                if (int.Parse(tempstring.Substring(0, 2)) == index)
                {
                    // Frames 1 to 3 map to slots 0 to 2; a non-numeric suffix makes int.Parse
                    // throw, and the search stops after three matches.
                    SpriteToReturn[int.Parse(tempstring.Substring(3, 1)) - 1] = temp;
                    count++;
                }
                if (count >= 3)
                {
                    break;
                }
            }
        }



        if (SpriteToReturn != null)
        {
            return SpriteToReturn;
        }
        else
        {
            return null;
        }
    }
}
