/*
 * Contract whose implementers receive a MediatR IMediator through asynchronous SetMediator.
 */
using MediatR;
using System.Threading.Tasks;

namespace PeldeRex.Interfaces
{
    public interface IMediatorContainer
    {
        Task SetMediator(IMediator _mediator);
    }
}
