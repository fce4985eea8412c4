/*
 * An empty class whose only constructor takes no arguments and does nothing.
 */
using UnityEngine;
public class MyTools
{
    public MyTools()
    {
    }
}
