/*
 * Public wrapper for a modeler topology item, built on Base. Wrap goes through Base's
 * CreateWrapper, which the nested Creator serves for ITopology subjects. Unwrap turns a null
 * wrapper into null and refuses a wrapper whose subject is deleted. RawSubject skips that check,
 * which lets IsDeleted report a deleted topology without throwing. Subject, which Body uses,
 * throws for a deleted one.
 */
using System;
using System.Collections.Generic;
using OblaLio.Collections;
using IComponent = OblaLio.Api.V4.IComponent;
using IDocObject = OblaLio.Api.V4.IDocObject;
using Matrix = OblaLio.Api.V4.Geometry.Matrix;
using Modeler = OblaLio.Api.V4.Modeler;
using Object = System.Object;
using Point = OblaLio.Api.V4.Geometry.Point;
using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4.Modeler
{
   public class Topology : Base
   {
      #region Construction
      internal Topology(OblaLio.Modeler.ITopology subject) : base(subject)
      {
      }

      /// <summary>
      /// Narrows Base.RawSubject to ITopology without the deleted check.
      /// </summary>
      internal new OblaLio.Modeler.ITopology RawSubject
      {
         get
         {
            return (OblaLio.Modeler.ITopology) base.RawSubject;
         }
      }

      private OblaLio.Modeler.ITopology Subject
      {
         get
         {
            return Unwrap("this", this);
         }
      }

      internal new static Topology Wrap(OblaLio.Modeler.ITopology subject)
      {
         return (Topology) CreateWrapper(subject);
      }

      internal new static ICollection<Topology> Wrap(ICollection<OblaLio.Modeler.ITopology> subjects)
      {
         return CollectionHelper.ConvertAll(subjects, Wrap);
      }

      internal new static IList<Topology> Wrap(IList<OblaLio.Modeler.ITopology> subjects)
      {
         return ListHelper.ConvertAll(subjects, Wrap);
      }

      /// <summary>
      /// A null wrapper maps to null instead of throwing. A deleted subject throws the violation
      /// built by Argument.ObjectIsNotDeletedViolation for argName.
      /// </summary>
      internal new static OblaLio.Modeler.ITopology Unwrap(String argName, Topology wrapper)
      {
         if (wrapper == null)
            return null;
         OblaLio.Modeler.ITopology internalWrapper = wrapper.RawSubject;
            if (internalWrapper.IsDeleted)
                throw Argument.ObjectIsNotDeletedViolation(argName);
         return internalWrapper;
      }

      internal new static ICollection<OblaLio.Modeler.ITopology> Unwrap(String argName, ICollection<Topology> wrappers)
      {
         return CollectionHelper.ConvertAll(wrappers,
            delegate (Topology wrapper)
            {
               return Unwrap(argName, wrapper);
            });
      }

      internal new static IList<OblaLio.Modeler.ITopology> Unwrap(String argName, IList<Topology> wrappers)
      {
         return ListHelper.ConvertAll(wrappers,
            delegate(Topology wrapper)
            {
               return Unwrap(argName, wrapper);
            });
      }

        /// <summary>
        /// Declared new to hide the base Creator; it builds a Topology for each ITopology subject
        /// passed to CreateWrapper.
        /// </summary>
        [Extension(typeof(OblaLio.Modeler.ITopology))]
        internal new class Creator : WrapperCreator<Object, Base>
        {
            public override Base CreateWrapper(Object subject)
            {
                return new Topology((OblaLio.Modeler.ITopology) subject);
            }
        } 
      #endregion

      #region IDeletable Members
      public Boolean IsDeleted
      {
         get
         {
            return Result(Access.Read, UseThread.Any,
               delegate
               {
                    // Reads RawSubject, since Subject would throw for the deleted object this
                    // property has to report.
                    return RawSubject.IsDeleted;
               });
         }
      }
      #endregion

      #region Topology Members

      public Body Body
      {
          get
          {
              return Result(Access.Read, UseThread.Any,
                  delegate
                  {
                      // The body must be an ISolidBody, or the cast throws InvalidCastException.
                      return Modeler.Body.Wrap((OblaLio.Modeler.ISolidBody)Subject.Body);
                  });
          }
      }

      #endregion
   }
}
