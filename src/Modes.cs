/*
 * Plain serializable record describing one selectable mode, with no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class Modes
{
    public GameObject ModeObject;
    public bool Islocked;
    [ConditionalHide("Islocked", true)]
    public int PriceToUnlock;
    public string ModeSelectedCharacter;
    public string ModeNextMenu;
}
