/*
 * Holds only a static loadContainer flag, shared by every instance.
 */
using UnityEngine;

public class ContainerGenrateScript : MonoBehaviour
{
    public static bool loadContainer;
}
