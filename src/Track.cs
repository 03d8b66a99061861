using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The track in the water: round r's tower stands on plate r, and the cannon shoots it from the
/// midpoint of round r - 1, one leg (11 units) away. Legs after the first turn 30 degrees every
/// other round.
/// </summary>
public class Track : MonoBehaviour {
    const float LEG = 11f;
    GameControl control;
    List<GameObject> plates = new List<GameObject> ();
    List<Text> counts = new List<Text> ();
    List<MeshRenderer> arrows = new List<MeshRenderer> ();

    public void OnInit (GameControl c) {
        control = c;
    }

    public Vector3 GetDesAngle (int step) {
        return new Vector3 (0, step % 2 == 1 ? 30 : 0, 0);
    }

    Vector3 GetLeg (int step) {
        return Quaternion.Euler (GetDesAngle (step)) * Vector3.forward * LEG;
    }

    public Vector3 GetMidPos (int round) {
        if (round < 0) {
            return transform.position;
        }
        return GetPlatePos (round) + GetLeg (round + 1);
    }

    public Vector3 GetPlatePos (int round) {
        return GetMidPos (round - 1) + GetLeg (round);
    }

    /// <summary>
    /// Lays out one plate a round, each with its count and the aim arrow in front of it.
    /// </summary>
    public void Born (int maxRound) {
        foreach (var plate in plates) {
            Destroy (plate);
        }
        plates.Clear ();
        counts.Clear ();
        arrows.Clear ();
        for (int i = 0; i < maxRound; i++) {
            GameObject plate = new GameObject ("plate" + i);
            plate.transform.SetParent (transform);
            plate.transform.position = GetPlatePos (i);
            counts.Add (plate.AddComponent<Text> ());
            GameObject arrow = new GameObject ("arrow");
            arrow.transform.SetParent (plate.transform);
            arrow.transform.position = GetMidPos (i - 1) + GetLeg (i) * 0.2f;
            arrow.transform.eulerAngles = GetDesAngle (i);
            arrows.Add (arrow.AddComponent<MeshRenderer> ());
            plates.Add (plate);
        }
    }

    public void UpdateUnitCount (int round, int count) {
        if (round < counts.Count) {
            counts[round].text = count.ToString ();
        }
    }

    /// <summary>
    /// Green while the shot is clear, red while it is blocked.
    /// </summary>
    public void ChangeArrowColor (int round, bool canPass) {
        if (round < arrows.Count) {
            arrows[round].material.color = canPass ? Color.green : Color.red;
        }
    }

    public void GameEnd () {
        foreach (var arrow in arrows) {
            arrow.gameObject.SetActive (false);
        }
    }
}
