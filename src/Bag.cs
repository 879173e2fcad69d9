/*
 * Holds the inventory cell count and the price of the next cell.
 */
using UnityEngine;

public class Bag
{
    const int MIN_SIZE = 25;
    const int COST = 100;

    public int size = MIN_SIZE;

    public int cost
    {
        get
        {
            int res = (size - MIN_SIZE) * COST;
            // Size 27 costs 200; at the base size 25 the zero result becomes 50.
            return (res > 0) ? res : 50;
        }
    }

    public void AddNewCell()
    {
        this.size++;
    }


}
