/*
 * Spawns visual effects from resource prefabs: bursts of 30 physics cubes or coins flung outward,
 * and a particle hit effect matched to a struck object's colour and mesh. It also places coin and
 * ribbon particle effects at a given point and angle.
 */
using UnityEngine;

public class EffectManager : SharedInstance<EffectManager> {

    public void CubeExplosion (GameObject obj, Color c) {
        for (int i = 0; i < 30; i++) {
            GameObject effect = (GameObject) Instantiate (Resources.Load ("prefabs/cubeEffect"));
            effect.transform.position = obj.transform.position;
            var rigi = effect.gameObject.GetComponent<Rigidbody> ();
            // The y component is drawn without the 180 offset, so bursts lean upward. The vector
            // is normalized to speed 6, and an all-zero pick leaves that piece still.
            var angle = new Vector3 (Utils.RandomNum (0, 360) - 180, Utils.RandomNum (0, 360), Utils.RandomNum (0, 360) - 180);
            var vel = (angle).normalized * 6.0f;

            rigi.velocity = vel;
            effect.transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);
            // The first material access gives this effect its own material instance, so m and the
            // later material calls refer to the same copy.
            var m = effect.GetComponent<MeshRenderer> ().material;
            effect.GetComponent<MeshRenderer> ().material.color = c;
            Utils.SetMaterialRenderingMode (m, RenderingMode.Transparent);
            effect.GetComponent<MeshRenderer>().material.renderQueue = 3001;
        }
    }

    public void CoinExplosion (GameObject obj) {
        for (int i = 0; i < 30; i++) {
            GameObject effect = (GameObject) Instantiate (Resources.Load ("prefabs/coinEffect"));
            effect.transform.position = obj.transform.position;
            effect.transform.Translate (Vector3.up * 1f);
            var rigi = effect.gameObject.GetComponent<Rigidbody> ();
            var angle = new Vector3 (Utils.RandomNum (0, 360) - 180, Utils.RandomNum (0, 360), Utils.RandomNum (0, 360) - 180);
            var vel = (angle).normalized * 6.0f;

            rigi.velocity = vel;
            // The velocity vector is reused as Euler angles in degrees, giving each coin an
            // arbitrary tilt.
            effect.transform.localEulerAngles = vel;
            effect.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
        }
    }

    public void MoziSplit (Vector3 angle, Vector3 pos) {
    }

    public void Hit (GameObject obj, Vector3 pos) {

        GameObject effect = (GameObject) Instantiate (Resources.Load ("particles/prefabs/lingxing"));

        effect.transform.position = pos;
        effect.transform.localEulerAngles = obj.transform.localEulerAngles;
        // Needs obj to carry a MeshRenderer and a MeshFilter. The particles take its material
        // colour and emit its mesh.
        var main = effect.transform.GetComponentInChildren<ParticleSystem> ().main;
        main.startColor = obj.GetComponent<MeshRenderer> ().sharedMaterial.color;
        effect.transform.GetComponentInChildren<ParticleSystemRenderer> ().mesh = obj.GetComponent<MeshFilter> ().mesh;
    }

    public void CoinParticle (Vector3 angle, Vector3 pos) {
        GameObject effect = (GameObject) Instantiate (Resources.Load ("particles/prefabs/fx_coin"));
        effect.transform.position = pos;
        effect.transform.Translate (Vector3.up * 1f);
        effect.transform.eulerAngles = angle;
        // The ribbon goes at the unraised position, with the same angle.
        RibbonParticle (angle, pos);
    }

    public void SkillParticle () {

    }

    public void RibbonParticle (Vector3 angle, Vector3 pos) {
        GameObject effect = (GameObject) Instantiate (Resources.Load ("particles/prefabs/fx_tongguancaitiao"));
        effect.transform.position = pos;
        effect.transform.eulerAngles = angle;
    }
}
