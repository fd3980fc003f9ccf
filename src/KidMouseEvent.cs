/*
 * Mouse event component whose handlers receive the clicked KidBody, as kidClick does.
 */
using EduUtils.Events;
using UnityEngine;

public class KidMouseEvent : GenericMouseEvent<KidBody> {

}
