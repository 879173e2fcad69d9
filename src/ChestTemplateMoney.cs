/*
 * Serializable gold amount of a chest, credited and zeroed by PanelLoot.
 */
using System;

[Serializable]
public class ChestTemplateMoney
{
    public int amount;
}
