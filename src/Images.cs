/*
 * Groups sprite frame arrays and single sprites; [Serializable] lets Unity show them nested inside
 * a component's Inspector.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Images
{
    public Sprite[] walkingFrames;
    public Sprite[] sittingFrames;
    public Sprite[] DoneThings;
    public Sprite[] Smiles;
    public Sprite Eyes;
    public Sprite[] StyleImgs;
    public Sprite ReviewSprite;
}
