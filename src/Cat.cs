/*
 * Holds one cat's unlock state for 6 hats, 5 glasses and 5 shoes. Each current-item index starts
 * at -1, which points at no array slot.
 */
using UnityEngine;

public class Cat {
    
    public int catNo { get; set; }

    public bool[] unlockedHats = new bool[6];
    public bool[] unlockedGlasses = new bool[5];
    public bool[] unlockedShoes = new bool[5];

    public int currHat { get; set; }

    public int currGlasses { get; set; }

    public int currShoes { get; set; }

    public bool catUnlocked { get; set; }

    public Cat (){
        catNo = 0;
        currHat = -1;
        currGlasses = -1;
        currShoes = -1;
        catUnlocked = false;
    }
}
