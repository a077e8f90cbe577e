/*
 * Registers LL2MainAppPresenter through GenericMBServiceRegistration and adds nothing of its own.
 */
using UnityEngine;

public class LL2MainAppPresenterServiceRegistration : GenericMBServiceRegistration<LL2MainAppPresenter> {
}
