/*
 * Fills the scene with 151 clones of the cube object set in the Inspector. Each clone gets a
 * random rotation and a random position on one of nine concentric shells around the world origin.
 * The shells at radius 65 down to 40 get 9 clones each, radius 30 gets 19, and radii 20 and 10 get
 * 39 each. Each clone is named "sphereN_i", with N its shell number, and parented to this object;
 * v5_poly_pad_concentric_automatic matches that name to pick a clip and colour.
 */
using UnityEngine;

public class randomConcentricSphere : MonoBehaviour
{
    public GameObject cube;
    
    void Start()
    {
        // Instantiate's result is written back into cube, so each clone is copied from the
        // previous clone rather than from the first template. Setting the parent after placement
        // keeps the world position.
        for (int i = 0; i < 9; i++) { cube = Instantiate(cube, Random.onUnitSphere * 65.0f, Random.rotation); cube.name = "sphere1_" + i; cube.transform.parent = transform; }
        for (int i = 0; i < 9; i++) { cube = Instantiate(cube, Random.onUnitSphere * 60.0f, Random.rotation); cube.name = "sphere2_" + i; cube.transform.parent = transform; }
        for (int i = 0; i < 9; i++) { cube = Instantiate(cube, Random.onUnitSphere * 55.0f, Random.rotation); cube.name = "sphere3_" + i; cube.transform.parent = transform; }
        for (int i = 0; i < 9; i++) { cube = Instantiate(cube, Random.onUnitSphere * 50.0f, Random.rotation); cube.name = "sphere4_" + i; cube.transform.parent = transform; }
        for (int i = 0; i < 9; i++) { cube = Instantiate(cube, Random.onUnitSphere * 45.0f, Random.rotation); cube.name = "sphere5_" + i; cube.transform.parent = transform; }
        for (int i = 0; i < 9; i++) { cube = Instantiate(cube, Random.onUnitSphere * 40.0f, Random.rotation); cube.name = "sphere6_" + i; cube.transform.parent = transform; }
        for (int i = 0; i < 19; i++) { cube = Instantiate(cube, Random.onUnitSphere * 30.0f, Random.rotation); cube.name = "sphere7_" + i; cube.transform.parent = transform; }
        for (int i = 0; i < 39; i++) { cube = Instantiate(cube, Random.onUnitSphere * 20.0f, Random.rotation); cube.name = "sphere8_" + i; cube.transform.parent = transform; }
        for (int i = 0; i < 39; i++) { cube = Instantiate(cube, Random.onUnitSphere * 10.0f, Random.rotation); cube.name = "sphere9_" + i; cube.transform.parent = transform; }
    }
}
