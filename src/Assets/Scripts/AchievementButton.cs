using UnityEngine;

public class AchievementButton : MonoBehaviour {

	public int achievementNumber; //1..8: dias, nivel, coleccion %, capturas, gatos, equipo, reparaciones, carnadas
	public string key; //llave del progreso: DaysLogged, Level, FishPorcentage, TotalCapture, CatCollection, GearUnlock, RepairGear, TotalBait
	public int[] goals; //metas de cada nivel del logro, de menor a mayor
	public EasyFontTextMesh progressText;
	public Transform progressBar;
	public SpriteRenderer medal;
	public Sprite[] medals; //una por nivel alcanzado (0..goals.Length)

	public void AchievementProgressLogic() {
		//MaxLevel guarda el mayor valor alcanzado, el progreso no retrocede si la llave baja
		int value = EncryptedPlayerPrefs.GetInt(key);
		if (value > EncryptedPlayerPrefs.GetInt("MaxLevel" + achievementNumber)) {
			EncryptedPlayerPrefs.SetInt("MaxLevel" + achievementNumber, value);
		}
		value = EncryptedPlayerPrefs.GetInt("MaxLevel" + achievementNumber);
		//MasteryAchievement guarda cuantas metas se han cumplido
		int mastery = 0;
		while (mastery < goals.Length && value >= goals[mastery]) {
			mastery++;
		}
		if (mastery != EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)) {
			EncryptedPlayerPrefs.SetInt("MasteryAchievement" + achievementNumber, mastery);
		}
		if (goals.Length == 0) {
			return;
		}
		if (mastery == goals.Length) {
			progressText.Text = value.ToString();
			progressBar.localScale = Vector3.one;
		} else {
			progressText.Text = value + "/" + goals[mastery];
			progressBar.localScale = new Vector3(Mathf.Clamp((float)value / goals[mastery], 0f, 1f), 1, 1);
		}
		if (mastery < medals.Length) {
			medal.sprite = medals[mastery];
		}
	}
}
