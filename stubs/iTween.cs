// Small working replacement for the iTween tweening library, with the members the scripts call: MoveTo
// moves the object in a straight line to "position" at "speed" units a second, then sends it the
// "oncomplete" message.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    Vector3 position;
    float speed;
    string oncomplete;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.position = (Vector3)args["position"];
        tween.speed = (float)args["speed"];
        tween.oncomplete = args["oncomplete"] as string;
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, position, speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, position) == 0f)
        {
            Destroy(this);
            if (oncomplete != null)
                gameObject.SendMessage(oncomplete);
        }
    }
}
