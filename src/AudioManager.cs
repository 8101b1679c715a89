/*
 * Plays one-shot sound effects chosen by integer ids. Each id constant maps to one clip field, and
 * the static playSound looks up that clip through the instance stored in Start. It then plays the
 * clip at a point offset from the main camera. Other classes call it statically, for example
 * BreakableObstacle with ROMPE_MURO.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
    public const int CAER = 0;
    public const int PISA_AVE = 1;
    public const int PISA_CERDO = 2;
    public const int PODER = 3;
    public const int ROMPE_MURO = 4;
    public const int SALTO = 5;
    public const int SUPER_MONEDA = 6;
    public const int TROPIEZA_AVE = 7;
    public const int TROPIEZA_CERDO = 8;
    public const int MONEDA = 9;
    public const int ALCANZA_ALIMENTOS = 10;
    public const int CIERRE_NIVEL = 11;
    public const int GALLETA = 12;
    public const int TROPIEZA_MURO = 13;
    /// <summary>
    /// fondo has no id, so playSound never reaches it.
    /// </summary>
    public AudioClip fondo;
    /// <summary>
    /// Start sets this to the most recently started AudioManager. playSound reads it, so callers
    /// depend on an AudioManager having already run Start.
    /// </summary>
    private static AudioManager instance;
    public AudioClip caer;
    public AudioClip pisaAve;
    public AudioClip pisaCerdo;
    public AudioClip poder;
    public AudioClip rompeMuro;
    public AudioClip salto;
    public AudioClip superMoneda;
    public AudioClip tropiezaAve;
    public AudioClip tropiezaCerdo;
    public AudioClip moneda;
    public AudioClip alcanzaAlimentos;
    public AudioClip cierreNivel;
    public AudioClip galleta;
    public AudioClip tropiezaMuro;
    // Use this for initialization
    void Start() {
        instance = this;
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// For example, playSound(ROMPE_MURO) passes 4 and selects rompeMuro. An id outside 0 to 13
    /// matches no case and leaves c null.
    /// </summary>
    public static void playSound(int sound) {
        AudioClip c = null;
        switch (sound) {
            case CAER:
                c = instance.caer;
                break;
            case PISA_AVE:
                c = instance.pisaAve;
                break;
            case PISA_CERDO:
                c = instance.pisaCerdo;
                break;
            case PODER:
                c = instance.poder;
                break;
            case ROMPE_MURO:
                c = instance.rompeMuro;
                break;
            case SALTO:
                c = instance.salto;
                break;
            case SUPER_MONEDA:
                c = instance.superMoneda;
                break;
            case TROPIEZA_AVE:
                c = instance.tropiezaAve;
                break;
            case TROPIEZA_CERDO:
                c = instance.tropiezaCerdo;
                break;
            case MONEDA:
                c = instance.moneda;
                break;
            case ALCANZA_ALIMENTOS:
                c = instance.alcanzaAlimentos;
                break;
            case CIERRE_NIVEL:
                c = instance.cierreNivel;
                break;
            case GALLETA:
                c = instance.galleta;
                break;
            case TROPIEZA_MURO:
                c = instance.tropiezaMuro;
                break;
        }
        // PlayClipAtPoint plays the clip from a temporary source at this position, which is the
        // camera's position plus 3 on z.
        AudioSource.PlayClipAtPoint(c, Camera.main.transform.position + new Vector3(0, 0, 3));
    }
}
