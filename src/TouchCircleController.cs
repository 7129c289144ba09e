using UnityEngine;

public class TouchCircleController : MonoBehaviour {

    private SpriteRenderer renderer;
	// Use this for initialization
	void Start () {
        this.renderer = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
    void Update()
    {
        // Alpha drops 2 per second, so a fully opaque circle fades out in 0.5 s.
        renderer.color = new Color(renderer.color.r,
                                   renderer.color.g,
                                   renderer.color.b,
                                   renderer.color.a - 2 *Time.deltaTime);
	}
}
