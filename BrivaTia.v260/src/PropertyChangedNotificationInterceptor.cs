/*
 * Gives the v260 namespace an Intercept entry point that passes all its arguments unchanged to the
 * v200 interceptor.
 */
using System;
using System.Linq.Expressions;

namespace BrivaTia.v260
{
  public static class PropertyChangedNotificationInterceptor
  {
    public static void Intercept(object target, Action onPropertyChangedAction, string propertyName, object before, object after)
    {
      BrivaTia.v200.PropertyChangedNotificationInterceptor.Intercept(target, onPropertyChangedAction, propertyName, before, after);
    }
  }
}
