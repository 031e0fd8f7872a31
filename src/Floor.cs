/*
 * Builds a staircase floor. Init adds step images until their count reaches step and stacks each
 * one stepHeight higher. It puts lastFlat on top, mirrors the floor when rtl is false and leaves
 * the colliders disabled. height, upX and downX derive positions from the top flat and the
 * direction. SetColor tints every part, and AddLamp and RemoveLamp animate a single lamp in and
 * out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Threading.Tasks;

public class Floor : EXBehaviour
{
    /// <summary>
    /// Each step rises 40 units.
    /// </summary>
    public static float stepHeight = 80f / 2;

    public Image firstFlat, lastFlat;
    public GameObject stepPrefab;
    public Transform stepContent;
    public List<Image> steps = new List<Image>();
    List<BoxCollider2D> collisionList = new List<BoxCollider2D>();

    public bool right_to_left;
    public int id;
    
    public void Init(int step, bool rtl = true)
    {
        this.right_to_left = rtl;
        if (rtl)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            // A negative x scale mirrors the whole floor, children included.
            transform.localScale = new Vector3(-1, 1,1);
        }

        // Counting from the existing steps means a repeated Init only adds the missing ones; a
        // smaller step adds none and removes none.
        for (int i = steps.Count; i < step; i++)
        {
            var image = CreateStep();
            steps.Add(image);
            // CreateStep returns the image on the prefab's first child, so the instance root is
            // what gets parented.
            image.transform.parent.SetParent(stepContent, false);
            // Count already includes the new step, so the first step sits at 40 and the third at
            // 120.
            image.transform.localPosition = new Vector2(image.transform.localPosition.x, steps.Count * stepHeight);
            image.transform.parent.gameObject.SetActive(true);

            collisionList.Add(image.GetComponent<BoxCollider2D>());
        }
        collisionList.Add(firstFlat.GetComponent<BoxCollider2D>());
        collisionList.Add(lastFlat.GetComponent<BoxCollider2D>());

        // With 3 steps, the top flat lands at y = 120, which is what height returns.
        lastFlat.transform.localPosition = new Vector2(lastFlat.transform.localPosition.x, steps.Count * stepHeight);

        GetComponent<RectTransform>().sizeDelta = Vector2.zero;

        // Colliders start off; EnableCollision(true) turns them on.
        EnableCollision(false);
    }

    ShopLamp lamp;
    public void EnableCollision(bool enable)
    {
        foreach (var x in collisionList)
        {
            x.enabled = enable;
        }
        EnablePhy(enable);
    }

    public void EnablePhy(bool enable)
    {
    }

    public float height
    {
        get
        {
            return lastFlat.transform.localPosition.y;
        }
    }

    public float upX
    {
        get
        {
            // The offset grows with height, e.g. height 120 gives 185, or -185 when mirrored.
            return right_to_left ? (60 + height + 5) : -(60 + height + 5);
        }
    }
    public float downX
    {
        get
        {
            return right_to_left ? 75 : -75;
        }
    }

    public void SetColor(Color c, float t = 0)
    {
        // Killing running tweens first stops an earlier color fade from fighting the new one.
        firstFlat.DOKill();
        lastFlat.DOKill();
        // A t of zero or more goes through a tween, including the default 0. Only a negative t
        // sets the colors instantly.
        if (t >= 0)
        {
            firstFlat.DOColor(c, t);
            lastFlat.DOColor(c, t);
            foreach (var x in steps)
            {
                x.DOKill();
                x.DOColor(c, t);
            }
        }
        else
        {
            firstFlat.color = c;
            lastFlat.color = c;
            foreach (var x in steps)
            {
                x.DOKill();
                x.color = c;
            }
        }
    }

    /// <summary>
    /// Not awaited; the lamp drops in from 1000 to 280 and turns on after 500 ms, unless it was
    /// removed by then. Sharing the floor's sibling index draws it just behind the floor.
    /// </summary>
    public async void AddLamp()
    {
        if (lamp == null)
        {
            lamp = ShopLamp.Create();
            var tmp = lamp;
            tmp.transform.SetParent(transform.parent, false);
            tmp.transform.SetSiblingIndex(transform.GetSiblingIndex());
            tmp.transform.localPosition = new Vector2(0, 1000);
            tmp.transform.DOLocalMoveY(280, 0.5f);
            await Task.Delay(500);
            if (lamp == tmp)
            {
                tmp.TurnOn();
            }
        }
    }
    public async void RemoveLamp()
    {
        if (lamp != null)
        {
            var oldLamp = lamp;
            // Clearing lamp before the exit animation lets AddLamp create a fresh lamp while this
            // one is still leaving.
            lamp = null;
            oldLamp.TurnOff();
            // Passing false stops any drop-in tween without snapping it to its end, so the fly-up
            // starts from the current height.
            oldLamp.transform.DOKill(false);
            oldLamp.transform.DOLocalMoveY(6666, 0.5f);
            await Task.Delay(500);
            Destroy(oldLamp.gameObject);
        }
    }
    public static Floor Create()
    {
        return PrefabManager.New("Floor").GetComponent<Floor>();
    }

    public void Remove(float t = 0)
    {
        // The destruction is delayed by t seconds.
        GameObject.Destroy(gameObject, t);
    }

    public Image CreateStep()
    {
        return GameObject.Instantiate(stepPrefab).transform.GetChild(0).GetComponent<Image>();
    }

}
