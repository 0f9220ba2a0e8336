/*
 * Spawns coloured UI sparkles under a parent at a fixed rate and moves each until it leaves the
 * area. UpdateSparkle keeps one static timer shared by all callers and adds a prefab instance
 * whenever timePerSparkle has passed; each instance picks its colour, start x and velocity in
 * Start, then drifts and grows in Update until it destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class SparkleScript : MonoBehaviour
{
    private static float sizex = 500f;// canvas sizex/2, canvas width =sizex*2 , canvas sizey/2, canvas height =sizey*2 
    public static float timePerSparkle = 0.1f;
    private RectTransform rt;
    private double dX = 1;
    private double dY = 1;
    private float sizeRate = 50f;
    public static float timeSinceSparkle = 0;
    // Start is called before the first frame update
    void Start()
    {
        transform.GetComponent<Image>().color = new Color((float)PrimaryData.Rand.NextDouble(), (float)PrimaryData.Rand.NextDouble(), (float)PrimaryData.Rand.NextDouble());
        dY = 300;
        if (PrimaryData.Rand.NextDouble() < 0.5)
        {
            dY *= -1;
        }
        if (sizex == 0)
        {
            sizex = transform.parent.transform.GetComponent<RectTransform>().sizeDelta.x;
        }
        // Random x in [-sizex, sizex); half of it becomes the sideways speed, so sparkles drift
        // away from the centre, e.g. rx = 400 moves right at 200 units per second.
        float rx = (float)((-1f * sizex) + PrimaryData.Rand.NextDouble() * sizex * 2);
        dX = rx / 2f;
        if (rt == null)
        {
            rt = transform.GetComponent<RectTransform>();
        }
        rt.anchoredPosition = new Vector2(rx, rt.anchoredPosition.y);
    }

    // Update is called once per frame
    void Update()
    {
        rt.anchoredPosition = new Vector2((float)(rt.anchoredPosition.x + (dX * Time.deltaTime)), (float)(rt.anchoredPosition.y + (dY * Time.deltaTime)));
        rt.sizeDelta = new Vector2(rt.sizeDelta.x + (sizeRate * Time.deltaTime), rt.sizeDelta.y + (sizeRate * Time.deltaTime));
        // Past 2000 units on either axis the sparkle removes itself; at dY = 300 from y = 0 that
        // takes about 6.7 seconds.
        if (System.Math.Abs(rt.anchoredPosition.x) > 2000f || System.Math.Abs(rt.anchoredPosition.y) > 2000)
        {
            Destroy(gameObject);
        }
    }

    public static void AddSparkle(Transform t)
    {
        GameObject newSparkle = (GameObject)GameObject.Instantiate(
                    Resources.Load("SparklePrefab")
                );
        newSparkle.transform.SetParent(t, false);
    }

    public static void UpdateSparkle(Transform t)
    {
        timeSinceSparkle += Time.deltaTime;
        if (timeSinceSparkle >= timePerSparkle)
        {
            // Reset to zero rather than reduced by timePerSparkle, so leftover time is dropped and
            // at most one sparkle is added per call.
            timeSinceSparkle = 0;
            AddSparkle(t);
        }
    }
}
