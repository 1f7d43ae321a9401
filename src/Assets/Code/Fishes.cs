using UnityEngine;
[System.Serializable]
public class Fishes {

	public int fishID; //igual a su indice en GameLogic.fishes y en FishNumbers
	public int climateNumber; //1..8 (7 niebla espectral, 8 agua fiesta)
	public int rareness; //0 comun, 1 raro
	public string[] partName; //nombre de cada parte ("Right"/"Left" se espejan)
	public Vector3[] assetsPositions;
	public Sprite[] sprites;
	public int[] sortLayer;
	public bool isMirrored; //partes "Right" con flipX
	public bool isMirrored2; //partes "Left" con flipX
	public Vector3 mouthPosition; //donde van las partes extra
}
