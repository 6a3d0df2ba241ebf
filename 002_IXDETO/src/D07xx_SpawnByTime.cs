/*
 * Lays out a row of inactive copies of spawnObj along the line from StartPosition to EndPostion,
 * and once StartScene runs, reveals them one by one as this object passes them while cycling
 * through sColor. Start builds the row and holds both animations at their first frame. StartScene
 * calls reset and sets the scene animation running at speed dt. FixedUpdate does nothing until the
 * start flag is set, then updates the timer text, calls Spawn and advances the colour. lastIndex
 * is the shared cursor into spObj, so reset must run before the row is revealed again.
 */
using UnityEngine;
using System.Collections.Generic;

public class D07xx_SpawnByTime : Demo {
    public GameObject spawnObj;
    public List<GameObject> spObj;

    public GameObject paren;
    public GameObject sceneObj;
    public float dt = 1.5f;
    public float eps = 0.01f;
    private float tick = 1f;
    private float lastSwitchColorTime;
    private float startTime;
    public Color[] sColor;
    int colorIndex;
    public bool slowmo;
    public TextMesh timer;
    private Vector3 startPos;
    private Vector3 endPos;
    public float step = 0.001f;
    public Transform StartPosition;
    public Transform EndPostion;
    Vector3 startPosition;
    Vector3 endPosition;

    Dictionary<float, GameObject> lines;

    bool start;


    // Use this for initialization
    void Start () {
      
        Time.timeScale = 1f;
        // Speed 0 with Play holds the clip at its first frame until a speed is set.
        paren.GetComponent<Animation>()["Take 001"].speed = 0;
        paren.GetComponent<Animation>().Play("Take 001");
        startPosition = StartPosition.position;
        endPosition = EndPostion.position;
        Vector3 direction = (endPosition - startPosition).normalized * step;
        Vector3 next = startPosition;
        // The row holds the distance divided by step, truncated; a 1.5 unit line with step 0.001
        // gives 1500 copies, each 0.001 further along.
        int n = (int)(Vector3.Distance(startPosition, endPosition) / step);
        for (int i = 0; i <n; i++)
        {
            GameObject newSp = (GameObject)GameObject.Instantiate(spawnObj, next, spawnObj.transform.rotation);
            newSp.transform.localScale = paren.transform.localScale;
            newSp.transform.parent = paren.transform;
            spObj.Add(newSp);
            newSp.SetActive(false);
            next += direction;
        }

        startTime = Time.time;
        lastSwitchColorTime = Time.time;
        gameObject.GetComponent<Renderer>().material.color = sColor[colorIndex];
    }

    void Spawn()
    {
      
        // Walks forward from lastIndex while the current copy's local x is greater than this
        // object's local x, colouring each next copy with the current sColor entry and activating
        // it; the Count check stops at the last copy.
        while (spObj[lastIndex].transform.localPosition.x > transform.localPosition.x && lastIndex+1 <spObj.Count)
        {
            lastIndex++;
            spObj[lastIndex].GetComponent<LineRenderer>().SetColors(sColor[colorIndex], sColor[colorIndex]);
            spObj[lastIndex].gameObject.SetActive(true);
        }
    }

    #region Interface Impl

    public void StartScene()
    {
        Debug.Log("Start Scene");
        reset();
        sceneObj.GetComponent<Animation>()["Take 001"].speed = dt;
        start = true;
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    private void FixedUpdate()
    {
        if (start == false)
            return;
        timer.GetComponent<TextMesh>().text = string.Format("{00:00:00}", Time.time - startTime);
        timer.GetComponent<TextMesh>().GetComponent<Renderer>().material.color=Color.Lerp(Color.green, Color.grey, Mathf.PingPong(Time.time, 1));
        Spawn();
        // Moves to the next colour once tick (1 second) has passed and stops at the last entry;
        // with three colours the index goes 0, 1, 2 over two seconds and stays at 2.
        if (colorIndex < sColor.Length-1 && (Time.time-lastSwitchColorTime >= tick))
        {
            colorIndex++;
            lastSwitchColorTime = Time.time;
            gameObject.GetComponent<Renderer>().material.color = sColor[colorIndex];
        }
    }

    void ReturnTime()
    {
        Time.timeScale = 1;
    }

   void reset()
    {
        lastIndex = 0;
        startTime = Time.time;
        colorIndex = 0;
        lastSwitchColorTime = Time.time;
        gameObject.GetComponent<Renderer>().material.color = sColor[colorIndex];
        foreach (GameObject sp in spObj)
            sp.SetActive(false);
        paren.GetComponent<Animation>()["Take 001"].time = 0f;
        sceneObj.GetComponent<Animation>()["Take 001"].time = 0f;
        sceneObj.GetComponent<Animation>()["Take 001"].speed = 0;
        sceneObj.GetComponent<Animation>().Play("Take 001");
    }
    int lastIndex = 0;
    #endregion
}
