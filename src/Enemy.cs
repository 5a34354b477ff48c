/*
 * Component with no behaviour: its only method, Start, is empty.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    void Start()
    {
    }
}
