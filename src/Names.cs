/*
 * Holds four shared static name strings, reachable without an instance.
 */
using UnityEngine;

public class Names : MonoBehaviour
{
    public static string birdbath = "Birdbath";
    public static string rock = "Rock";
    public static string juice = "Juice";

    public static string wall = "Wall";
}
