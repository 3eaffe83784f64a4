/*
 * An empty marker attribute placed on SortingLayer's layer name field.
 */
using UnityEngine;

class SortingLayerAttribute : PropertyAttribute
{

}
