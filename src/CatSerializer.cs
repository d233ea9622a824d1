using UnityEngine;
using System.Collections.Generic;
using System;

public class CatSerializer {

    public List<Cat> catData { get; set; } //catData is the list of all cats
    /// <summary>
    /// Local time at construction; the parameterless constructor leaves it at its default and
    /// catData null.
    /// </summary>
    public DateTime appPauseTime { get; set; }

    public CatSerializer() { }

    public CatSerializer(List<Cat> cats)  
    {
        catData = cats;

        appPauseTime = DateTime.Now;

    }
}
