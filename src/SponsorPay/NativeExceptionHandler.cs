/*
 * Callback receiving the message text of an exception from the native side.
 */
using System;

namespace SponsorPay
{
	public delegate void NativeExceptionHandler (String message);
}
