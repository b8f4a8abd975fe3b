/*
 * Converts interface-typed transfer objects into their concrete implementation classes. Each
 * public overload passes its type's copy constructor to the generic SmartClone. That method hands
 * back the same reference when the value is null or already exactly the implementation type, and
 * builds a copy otherwise. SmartCopy applies the same rule to every element of a collection.
 */
using System.Collections.Generic;
using System.Linq;
using com.evralin.api.dordevo.punter.to;
using com.evralin.api.dordevo.punter.to.impl;

namespace com.evralin.api.dordevo.punter.Extensions {
    internal static class SmartCloningExtensions {
        public static ICaptcha SmartClone(this ICaptcha source) {
            return source.SmartClone(x => new Captcha(x));
        }

        public static ICaptchaResolution SmartClone(this ICaptchaResolution source) {
            return source.SmartClone(x => new CaptchaResolution(x));
        }

        public static IPunterAccount SmartClone(this IPunterAccount source) {
            return source.SmartClone(x => new PunterAccount(x));
        }

        public static IPunterAddress SmartClone(this IPunterAddress source) {
            return source.SmartClone(x => new PunterAddress(x));
        }

        public static IPunterDetails SmartClone(this IPunterDetails source) {
            return source.SmartClone(x => new PunterDetails(x));
        }

        public static IPunterInfo SmartClone(this IPunterInfo source) {
            return source.SmartClone(x => new PunterInfo(x));
        }

        public static IPunterOperationResult SmartClone(this IPunterOperationResult source) {
            return source.SmartClone(x => new PunterOperationResult(x));
        }

        public static IPunterSession SmartClone(this IPunterSession source) {
            return source.SmartClone(x => new PunterSession(x));
        }

        public static IPunterSettings SmartClone(this IPunterSettings source) {
            return source.SmartClone(x => new PunterSettings(x));
        }

        public static ISecurityDetails SmartClone(this ISecurityDetails source) {
            return source.SmartClone(x => new SecurityDetails(x));
        }

        private static TInterface SmartClone<TInterface, TImpl>(this TInterface value, System.Func<TInterface, TImpl> constructor)
            where TImpl : TInterface {
            // The type test is an exact match, so a subclass of TImpl is still copied. For
            // example, a PunterInfo is returned as is, while any other IPunterInfo is passed to
            // new PunterInfo(x). ReferenceEquals keeps the null test clear of any overloaded
            // equality operator.
            return ReferenceEquals(value, null) || value.GetType() == typeof(TImpl) ? value : constructor(value);
        }

        private static ICollection<TInterface> SmartCopy<TInterface, TImpl>(
            this ICollection<TInterface> source, System.Func<TInterface, TImpl> constructor) where TImpl : TInterface {
            // The source must be non-null because Count is read first. An empty source yields a
            // fixed-size empty array, and Add on that array throws.
            if (source.Count == 0) return Enumerable.Empty<TInterface>().ToArray();
            var result = new List<TInterface>(source.Count);
            // Null elements and elements already of type TImpl stay shared with the source, while
            // the rest become new copies.
            result.AddRange(source.Select(x => x.SmartClone(constructor)));
            return result;
        }
    }
}
