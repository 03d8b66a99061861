/*
 * Spawns bullets from a prefab and keeps a list of live ones, so Hit can spare one bullet while
 * Clean destroys the rest.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BulletManager : SharedInstance<BulletManager> {
    private List<GameObject> bulletList = new List<GameObject>();
    public void Shot (Transform trans) {
        GameObject bullet = (GameObject) Instantiate (Resources.Load ("prefabs/bullet"));
        bullet.transform.forward = trans.forward;
        bullet.transform.localPosition = trans.localPosition;
        // Translate moves in the bullet's own space, lifting it 0.25 up from the shooter's
        // position.
        bullet.transform.Translate (Vector3.up * 0.25f);
        bullet.GetComponent<Bullet>().Shot();
        bullet.GetComponent<SphereCollider>().radius = 0.2f;
        bulletList.Add(bullet);
    }

    public void Explosion (GameObject obj) {
        bulletList.Remove (obj);
        Destroy (obj);
    }

    public void Hit (GameObject obj) {
        bulletList.Remove (obj);
    }

    public void Clean () {
        foreach (var item in bulletList)
        {
            // Tweens are killed before destroying so none keep running on a destroyed transform.
            item.transform.DOKill ();
            Destroy (item);
        }
        bulletList.Clear ();
    }
}
