/*
 * Makes a platform fall: down waits 0.2 seconds, then Update moves the parent down 10 units per
 * second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BreakablePlatform : MonoBehaviour {
    bool caer = false;
    float speed = 10;
    // Update is called once per frame
    void Update() {
        if (caer)gameObject.transform.parent.Translate(0, -Time.deltaTime * speed, 0);
    }

    public void down() {
        // Ignored once falling has begun.
        if(caer==false)StartCoroutine(downAfterDelay());
    }

    IEnumerator downAfterDelay() {
        yield return new WaitForSeconds(0.2f);
        caer = true;
    }
}
