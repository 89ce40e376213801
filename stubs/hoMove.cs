// Stand-in for the waypoint mover asset (hoMove) that walks the cutscene animals along their paths:
// src/ only switches it on, so it holds nothing more.
using UnityEngine;

public class hoMove : MonoBehaviour { }
