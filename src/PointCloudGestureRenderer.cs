/*
 * Draws a gesture template as a local-space line: Start renders the template assigned in the
 * inspector, and Render copies each template point into a LineRenderer vertex.
 */
using UnityEngine;

// Wrapper class for rendering a line denoting a $1 gesture
[RequireComponent(typeof(LineRenderer))]
public class PointCloudGestureRenderer : MonoBehaviour 
{
	private LineRenderer lineRenderer;
	public PointCloudGestureTemplate GestureTemplate;

	private void Awake () 
	{
		lineRenderer = GetComponent<LineRenderer>();
		lineRenderer.useWorldSpace = false;
	}

	private void Start()
	{
		if( GestureTemplate )
		{
			Render( GestureTemplate );
		}
	}

	public void Blink()
	{
		GetComponent<Animation>().Stop();
		GetComponent<Animation>().Play();
	}

	public bool Render( PointCloudGestureTemplate template )
	{
		// Fewer than two points cannot form a line, so the renderer is left unchanged and false is
		// returned.
		if( template.PointCount < 2 )
		{
			return false;
		}
		
		lineRenderer.SetVertexCount( template.PointCount ); // required
		
		for( int p=0; p<template.PointCount; p++ )
		{
			lineRenderer.SetPosition( p, template.GetPosition(p) );
		}
		
		return true;
	}
}
