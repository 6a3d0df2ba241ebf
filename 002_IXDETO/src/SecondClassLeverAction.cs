using System;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using HutongGames.PlayMaker;

/// <summary>
/// PlayMaker action that drives one SecondClassLever: the chosen option decides whether it writes a
/// lever reading into FSM variables, sets lever state or waits for a balance event.
/// </summary>
[ActionCategory("LeverActions")]
public class SecondClassLeverAction : FsmStateAction
{
    /// <summary>
    /// Объект
    /// </summary>
    public FsmGameObject leverObject;
    /// <summary>
    /// Вариации действий
    /// </summary>
    public Options currentOption;
    public FsmBool leverEnable; //Включить или выключить рычаг
    private SecondClassLever lever;
    private Action balancedAction;

    public FsmEvent onBalancedEvent;
    public FsmEvent onDisBalancedEvent;

    /// <summary>
    /// Получить результат - находится рычаг в равновесии или нет
    /// </summary>
    public FsmBool euquliableValue;

    /// <summary>
    /// Длина плеча - сторона груза
    /// </summary>
    public FsmFloat shoulderLenght; //Х
    public FsmString shoulderLenghtStr; //Х как текстовая переменная

    /// <summary>
    /// Переменная для получения позиции гибкой нити
    /// </summary>
    public FsmInt chainPosition;
    public FsmString chainPositionStr;


    /// <summary>
    /// Длина плеча - сторона динамометра
    /// </summary>
    public FsmFloat dynamoLenght; //Y
    public FsmString dynamoLenghtStr; //Y  как текстовая переменная

    /// <summary>
    /// Получить силу, действующую на плечо - сторона груза
    /// </summary>
    public FsmFloat shoulderNewtons;//F1
    public FsmString shoulderNewtonsStr;//F1 как текстовая переменная

    /// <summary>
    /// Получить силу, действующую на плечо - сторона динамометра
    /// </summary>
    public FsmFloat dynamoNewtons;//F2
    public FsmString dynamoNewtonsStr;//F2 как текстовая переменная

    /// <summary>
    /// Пропорциональный вес
    /// </summary>
    public FsmFloat weightProportion;//Пропорциональный вес
    public FsmString weightProportionStr;//Пропорциональный вес

    /// <summary>
    /// Пропорциональная длина
    /// </summary>
    public FsmFloat lenghtProportion;//Пропорциональная длина
    public FsmString lenghtProportionStr;//Пропорциональная длина


    /// <summary>
    /// Успешное действие - если измерение записано
    /// </summary>
    public FsmEvent existMeasurement;
    /// <summary>
    /// Успешное действие - если измерение не записано
    /// </summary>
    public FsmEvent notExistMeasurement;
    /// <summary>
    /// true - то будет выполняться каждый кадр   
    /// </summary>
    public FsmBool everyFrame;

    public enum Options
    {
        Enable,                     //Файл активации
        Reset,                      //Файл сброса
        DynamoNewtons,              //Файл силы на тролечо перемещения - сторона динамометра
        DynamoLenght,               //Файл длина плеча силы - сторона динамометра
        ShoulderNewtons,            //Файл силы на тролечо перемещения - сторона груза
        ShoulderLenght,             //Файл длина плеча силы - сторона груза
        ChainPosition,              //Получить Позицию гибкой нити
        WaitBalanced,               //Файл ожидания - равновесие достигнуто
        WaitDisBalanced,            //Файл ожидания - равновесие не достигнуто
        Euquliable,                 //Файл находится ли рычаг в равновесии
        WeightProportion,           //Файл выводит пропорциональный вес
        LenghtProportion,           //Файл выводит пропорциональную длину
        SaveMeasurement,            //Файл записывает измерение
        CheckExistCurrentMeasurement//Файл проверяет записано ли измерение
    }

    public override void Reset()
    {
    }

    /// <summary>
    /// Every option needs the lever component, so a missing object or component ends the action at
    /// once with no variable written.
    /// </summary>
    public override void OnEnter()
    {
        if (leverObject.IsNone)
        {
            Finish();
            return;
        }

        lever = leverObject.Value.GetComponent<SecondClassLever>();

        if(lever == null)
        {
            Finish();
            return;
        }

        // Only the four reading options are repeated in OnUpdate; every other option runs once
        // here.
        switch(currentOption)
        {
            case Options.DynamoNewtons: DynamoNewtons(); break;
            case Options.DynamoLenght: DynamoLenght(); break;

            case Options.Enable: lever.IsEnable = leverEnable.Value;  Finish(); break;
            case Options.Reset: lever.Reset(); Finish(); break;

            case Options.ShoulderLenght: ShoulderLenght(); break;
            case Options.ShoulderNewtons: ShoulderNewtons(); break;

            case Options.WaitBalanced: WaitBalanced(); break;
            case Options.WaitDisBalanced: WaitDisBalanced(); break;
            case Options.Euquliable: Euquliable(); break;
            case Options.ChainPosition: ChainPosition(); break;
            case Options.WeightProportion: WeightProportion();break;
            case Options.LenghtProportion: LenghtProportion();break;
            case Options.SaveMeasurement: lever.SaveMeasurement();Finish(); break;
            // This option sends the event set for the result; with no event set for the result,
            // the action finishes instead.
            case Options.CheckExistCurrentMeasurement: bool measurementExists = lever.CheckExistCurrentMeasurement();
                if (measurementExists)
                {
                    if (existMeasurement != null)
                    {
                        Fsm.Event(existMeasurement);
                    }
                    else
                    {
                        Finish();
                    }
                }
                else
                {
                    if (notExistMeasurement != null)
                    {
                        Fsm.Event(notExistMeasurement);
                    }
                    else
                    {
                        Finish();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Runs each frame only while the action is unfinished, which for the reading options means
    /// everyFrame is true.
    /// </summary>
    public override void OnUpdate()
    {
        if (lever == null)
        {
            Finish();
            return;
        }

        switch (currentOption)
        {
            case Options.DynamoNewtons: DynamoNewtons(); break;
            case Options.DynamoLenght: DynamoLenght(); break;
            case Options.ShoulderLenght: ShoulderLenght(); break;
            case Options.ShoulderNewtons: ShoulderNewtons(); break;
        }
    }

    /// <summary>
    /// Ratio F2/F1 rounded to two places, e.g. 3 N / 2 N gives 1.5; a zero load-side force gives
    /// Infinity or NaN.
    /// </summary>
    private void WeightProportion()
    {
        float dynamoNewtons = lever.GetDynamoNewtons();
        float shoulderNewtons = lever.GetShoulderNewtons();
        float result = (float)Math.Round((dynamoNewtons / shoulderNewtons), 2);
        weightProportion.Value = result;
        weightProportionStr.Value = result.ToString();
        Finish();
    }

    /// <summary>
    /// Ratio of the dynamometer arm to the load arm rounded to two places, e.g. 1.2 / 0.4 gives 3;
    /// a zero load arm gives Infinity or NaN.
    /// </summary>
    private void LenghtProportion()
    {
        float dynamoLenght = lever.GetDynamoLenght();
        float shoulderLenght = lever.GetShoulderLenght();
        float result = (float)Math.Round((dynamoLenght / shoulderLenght), 2);
        lenghtProportion.Value = result;
        lenghtProportionStr.Value = result.ToString();
        Finish();
    }

    private void DynamoNewtons()
    {
        // The getter is called twice, so the number and the text can differ if the lever changes
        // in between.
        dynamoNewtons.Value = lever.GetDynamoNewtons();
        dynamoNewtonsStr.Value = lever.GetDynamoNewtons().ToString();
        if(!everyFrame.Value)
            Finish();
    }
    private void DynamoLenght()
    {
        dynamoLenght.Value = lever.GetDynamoLenght();
        dynamoLenghtStr.Value = lever.GetDynamoLenght().ToString();
        if (!everyFrame.Value)
            Finish();
    }
    private void ShoulderLenght()
    {
        shoulderLenght.Value = lever.GetShoulderLenght();
        shoulderLenghtStr.Value = lever.GetShoulderLenght().ToString();
        if (!everyFrame.Value)
            Finish();
    }

    private void ChainPosition()
    {
        chainPosition.Value = lever.GetChainPosition();
        chainPositionStr.Value = lever.GetChainPosition().ToString();
        Finish();
    }
    private void ShoulderNewtons()
    {
        shoulderNewtons.Value = lever.GetShoulderNewtons();
        shoulderNewtonsStr.Value = lever.GetShoulderNewtons().ToString();
        if (!everyFrame.Value)
            Finish();
    }

    /// <summary>
    /// Subscribes a one-shot handler; after it fires, OnBalanced is replaced with an empty
    /// delegate, which also drops any other subscribers.
    /// </summary>
    private void WaitBalanced()
    {
        Action action = () =>
        {
            UnityEngine.Debug.Log("ПАШЕТ!");
            if (onBalancedEvent != null)
            {
                Fsm.Event(onBalancedEvent);
                // Clearing OnDisBalanced here also drops a handler left by a WaitDisBalanced
                // action.
                lever.OnDisBalanced = () => { };
            }
            else
            {
                Finish();
            }
            lever.OnBalanced = () => { };
        };
        // Does not call Finish, so the state waits until the lever raises OnBalanced.
        balancedAction = action;
        lever.OnBalanced += action;
    }

    /// <summary>
    /// Mirror of WaitBalanced for the unbalanced case; OnDisBalanced is replaced with an empty
    /// delegate after the first call.
    /// </summary>
    private void WaitDisBalanced()
    {
        Action action = () =>
        {
            UnityEngine.Debug.Log("ОЛОЛО!");
            if (onDisBalancedEvent != null)
            {
                Fsm.Event(onDisBalancedEvent);
                lever.OnDisBalanced = () => { };
            }
            else
            {
                Finish();
            }
            lever.OnDisBalanced = () => { };
        };
        lever.OnDisBalanced += action;
    }

    private void Euquliable()
    {
        lever.Euquliable = euquliableValue.Value;
        Finish();
    }
    public override void OnExit()
    {
        if (lever != null && balancedAction != null)
        {
            lever.OnBalanced -= balancedAction;
        }
        balancedAction = null;
    }
}
