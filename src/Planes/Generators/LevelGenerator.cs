/*
 * Empty MonoBehaviour with no fields or methods, so it adds no behaviour to its GameObject.
 */
using UnityEngine;

namespace Planes.Generators
{
    public class LevelGenerator : MonoBehaviour
    {
    }
}
