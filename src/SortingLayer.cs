/*
 * Applies a chosen sorting layer name and order to every Renderer on the object, in edit mode too.
 * Awake and OnValidate push the serialized fields through the setters, so inspector edits show at
 * once. Setting LayerName or OrderInLayer at runtime updates the renderers the same way.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
[ExecuteInEditMode]
public class SortingLayer : MonoBehaviour
{
	[SerializeField, SortingLayerAttribute] 
	private string layerName = "Default";
	[SerializeField]
	private int orderInLayer;

	private Renderer _renderer;

	void Awake()
	{
		LayerName = layerName;
		OrderInLayer = orderInLayer;
	}

	void OnValidate()
	{
		LayerName = layerName;
		OrderInLayer = orderInLayer;
	}
	
	public string LayerName
	{
		get { return layerName; }
		set 
		{ 
			layerName = value;
			var renderers = GetComponents<Renderer>();
			foreach( var renderer in renderers)
			{
				renderer.sortingLayerName = layerName;
			}
		}
	}

	public int OrderInLayer
	{
		get { return orderInLayer; }
		set 
		{ 
			orderInLayer = value;
			var renderers = GetComponents<Renderer>();
			foreach( var renderer in renderers)
			{
				renderer.sortingOrder = orderInLayer;
			}
		}
	}
}
