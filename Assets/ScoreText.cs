/*
 * Pairs a floating label with its remaining lifetime in milliseconds.
 */
using UnityEngine;

public class ScoreText{

	public TextMesh mesh;
	public System.TimeSpan age;

	public ScoreText(TextMesh mesh, System.TimeSpan age){
		this.mesh = mesh;
		this.age = age;
	}
}
