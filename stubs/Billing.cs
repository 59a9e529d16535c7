// Stand-in for the store's billing (not rebuilt): it sits on the object whose name is empty, which
// ghasrStore.BuyItem sends "buyPack" plus the id to. Every purchase answers unpaid and grants nothing.
using UnityEngine;

public class billingStandIn : MonoBehaviour
{
    void Unpaid(int pack) => Debug.Log("billing: buyPack" + pack + " was not paid; nothing granted");
    void buyPack1() => Unpaid(1);
    void buyPack2() => Unpaid(2);
    void buyPack3() => Unpaid(3);
}
