// Stand-in for the Motion Controller framework's actor, combat, life-core and inventory types,
// written from what the game's bow motion and demo buttons call. There is no terrain and no falling,
// so an actor stands on the ground wherever its scene places it.
using System.Collections.Generic;
using UnityEngine;
using com.ootii.Actors.AnimationControllers;
using com.ootii.Messages;

namespace com.ootii.Actors
{
    public class ActorController : MonoBehaviour
    {
        public Transform _Transform;
        public Quaternion Tilt = Quaternion.identity;

        // The yaw is read from the transform, so a placement made elsewhere is kept.
        public Quaternion Yaw
        {
            get { return Quaternion.Euler(0f, _Transform.eulerAngles.y, 0f); }
            set { _Transform.rotation = Tilt * value; }
        }

        public bool IsGrounded
        {
            get { return true; }
        }

        void Awake()
        {
            _Transform = transform;
        }

        public void SetRotation(Quaternion rRotation)
        {
            Tilt = Quaternion.identity;
            Yaw = rRotation;
        }
    }
}

namespace com.ootii.Actors.Combat
{
    public interface IWeaponCore
    {
        GameObject gameObject { get; }
    }

    public interface ICombatant
    {
        IWeaponCore SecondaryWeapon { get; }
    }

    public class Combatant : MonoBehaviour, ICombatant
    {
        public IWeaponCore SecondaryWeapon { get; set; }
    }

    public class CombatMessage : IMessage
    {
        public const int MSG_ATTACKER_PRE_ATTACK = 1;
        public const int MSG_COMBATANT_ATTACK = 2;
        public const int MSG_ATTACKER_ATTACKED = 3;

        private static readonly Stack<CombatMessage> sPool = new Stack<CombatMessage>();

        public int ID { get; set; }
        public GameObject Attacker;
        public GameObject Defender;
        public Vector3 HitDirection;
        public bool IsHandled;
        public object Recipient;

        public static CombatMessage Allocate()
        {
            return sPool.Count > 0 ? sPool.Pop() : new CombatMessage();
        }

        public static void Release(CombatMessage rMessage)
        {
            rMessage.ID = 0;
            rMessage.Attacker = null;
            rMessage.Defender = null;
            rMessage.HitDirection = Vector3.zero;
            rMessage.IsHandled = false;
            rMessage.Recipient = null;
            sPool.Push(rMessage);
        }
    }
}

namespace com.ootii.Actors.LifeCores
{
    public interface IActorCore
    {
        void SendMessage(IMessage rMessage);
    }

    public class ActorCore : MonoBehaviour, IActorCore
    {
        // Hands the message to every motion of this actor's motion controller.
        public void SendMessage(IMessage rMessage)
        {
            MotionController lController = GetComponent<MotionController>();
            if (lController == null) { return; }
            foreach (MotionControllerLayer lLayer in lController.MotionLayers)
            {
                foreach (MotionControllerMotion lMotion in lLayer.Motions) { lMotion.OnMessageReceived(rMessage); }
            }
        }
    }
}

namespace com.ootii.Actors.Inventory
{
    public interface IInventorySource
    {
        string GetItemID(string rSlotID, bool rIsEquipped);

        T GetItemPropertyValue<T>(string rItemID, string rPropertyName);
    }
}
