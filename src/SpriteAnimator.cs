 /*
  * Plays sprite-sheet animations by moving the material's texture offset over a grid of filas by
  * columnas cells. Start scales the texture to one cell and turns each entry of animaciones, a
  * comma-separated list of cell indices, into a frame sequence. setState or setStateListener picks
  * the sequence to play. Update then steps one frame every 1/FPS seconds, and an optional listener
  * hears every cell shown and the sequence's last frame.
  */
 using System;
using UnityEngine;

public class SpriteAnimator : MonoBehaviour {

	// Variables de la textura.
	public int filas;
	public int columnas;
	private float dx;
	private float dy;
	private float offsetTexture;

	// Variables de las animaciones.
	public string[] animaciones;
	private int currentAnimation;
	/// <summary>
	/// Starts at -1 so the first step in Update lands on index 0 of the sequence.
	/// </summary>
	private int currentFrame=-1;
	private float timeElapsed;
	public int FPS;
	private float timeToChange = 0;

	private ListenerAnimation listener;

	private int[][] actualAnimations;

	public bool debug;
	/// <summary>
	/// Lets the first Update show a cell at once instead of waiting for timeToChange.
	/// </summary>
	private bool force=true;

	private bool paused = false;

	// Use this for initialization
	void Start () {
		dx = 1f/columnas;
		dy = 1f/filas;
		timeToChange = 1f/FPS;
		GetComponent<Renderer>().material.mainTextureScale=new Vector2(dx, dy);

		actualAnimations = new int[animaciones.Length][];
		for(int i=0; i<animaciones.Length;i++){
			if(!animaciones[i].Trim().Equals(String.Empty)){
				string[] currentStringValues = animaciones[i].Split(new Char[]{','});
				actualAnimations[i] = getValidEntries(currentStringValues);
			}			
		}

		// Called here while force is still true, so the first cell is set before anything is
		// drawn.
		Update ();
	}

	/// <summary>
	/// Always restarts from the first frame, even when newState is already playing, and keeps list
	/// for callbacks.
	/// </summary>
	public void setStateListener(int newState, ListenerAnimation list){
	
		listener = list;
		currentAnimation=newState;
		currentFrame=-1;
		resume ();
	}

	public void setState(int newState){
		// Asking for the running state keeps its frame and listener; a different state drops the
		// listener.
		if(currentAnimation==newState)
			return;
		currentAnimation=newState;
		currentFrame=-1;
		listener = null;
		resume ();
	}

	public bool isPaused(){
		return paused;
	}

	public void pause(){
		paused = true;
	}

	public void resume(){
		paused = false;
	}

	private int[] getValidEntries(string[] entries){
		int count=0;
		for (int i=0; i<entries.Length; i++) {
			if(!entries[i].Trim().Equals(String.Empty)){
				count++;
			}			
		}
		
		// Creamos el vector de animaciones.
		int[] values = new int[count];
		count=0;
		for(int i=0; i<entries.Length;i++){
			String entry = entries[i].Trim();
			if(!entry.Equals(String.Empty)){
				values[count++] = int.Parse(entry);
			}			
		}

		return values;
	}

	public void setStep(int step){
		currentFrame=step;
	}

	// Update is called once per frame
	void Update () {
		// Cambiar el frame de la animación...
		timeElapsed += Time.deltaTime;
		if(timeElapsed>timeToChange || force){
			force=false;
			// Subtracting instead of zeroing carries the leftover time, which keeps the average
			// rate at FPS, though at most one step happens per Update.
			timeElapsed -= timeToChange;
		
			// Hallar el frame.
			if (!paused) {
							// While paused the index stays put and the same cell is applied again.
							currentFrame = (currentFrame + 1) % actualAnimations [currentAnimation].Length;
			}
			
			int frame = actualAnimations[currentAnimation][currentFrame];

			// Poner la textura...
			offsetTexture = dy*( filas - (frame / columnas + 1f));

			// Cells count left to right from the top row, but texture offsets grow upward. For
			// example, with filas 2, columnas 4 and frame 5: x = 0.25*(5%4) = 0.25 and y =
			// 0.5*(2-(1+1)) = 0, which is the second cell of the bottom row.
			Vector2 offset = new Vector2(dx*(frame%columnas),offsetTexture);
			
			// Set offset of texture..
			GetComponent<Renderer>().material.mainTextureOffset=offset;

			if(listener!=null){
				listener.enterFrame(frame);
			}

			// Fires on every pass through the last index, so a looping sequence calls action once
			// per loop.
			if(currentFrame == actualAnimations [currentAnimation].Length - 1 && listener != null && !paused){
				listener.action();
			}
		}
	}
}
