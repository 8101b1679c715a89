/*
 * Hace crecer al corredor desde su escala de 2.2 mientras dura su tiempo imparable, y luego lo
 * devuelve a 2.2. TriggerSpecialItem inicia y detiene la corrutina crecer por su nombre.
 */
using UnityEngine;
using System.Collections;

public class big : MonoBehaviour {
	const float NORMAL = 2.2f;
	const float GRANDE = 3.3f;

	public IEnumerator crecer() {
		for (float s = gameObject.transform.localScale.x; s < GRANDE; s += 0.1f) {
			gameObject.transform.localScale = new Vector3(s, s, s);
			yield return null;
		}
		gameObject.transform.localScale = new Vector3(GRANDE, GRANDE, GRANDE);
		// El que recoge el objeto da el tiempo imparable justo despues de iniciar la corrutina.
		yield return null;
		while (PlayerController.timeUnstoppable > 0) {
			yield return null;
		}
		for (float s = GRANDE; s > NORMAL; s -= 0.1f) {
			gameObject.transform.localScale = new Vector3(s, s, s);
			yield return null;
		}
		gameObject.transform.localScale = new Vector3(NORMAL, NORMAL, NORMAL);
	}
}
